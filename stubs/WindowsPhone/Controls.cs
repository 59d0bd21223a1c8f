// Stand-in for the Windows Phone platform: its controls, colours, transforms and bitmaps, with only
// the members that ImageLocker and its views use. Bitmaps hand on to SkiaSharp; see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using SkiaSharp;
using WindowsPhone;

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        internal override IEnumerable<UIElement> Kids => Children;
    }

    public class StackPanel : Panel
    {
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
        internal override IEnumerable<UIElement> Kids => Content is UIElement element ? new[] { element } : base.Kids;
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal virtual void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
        internal override string Describe() => $"[{Name}] {Content}";
    }

    public class HyperlinkButton : Button
    {
        public Uri NavigateUri { get; set; }

        internal override void OnClick()
        {
            base.OnClick();
            ((PhoneApplicationFrame)Application.Current.RootVisual).Navigate(NavigateUri);
        }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
        internal override string Describe() => $"{Name}: [{Text}]";
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        internal override string Describe() => Text;
    }

    public class CheckBox : ContentControl
    {
        bool? isChecked = false;
        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        /// <summary>A change raises Checked or Unchecked.</summary>
        public bool? IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                // A null value raises Unchecked here, unlike the Silverlight CheckBox, which
                // raises Indeterminate when IsChecked becomes null.
                isChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
            }
        }

        internal override string Describe() => (IsChecked == true ? "[x] " : "[ ] ") + Content;
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }

        internal override string Describe()
        {
            var bitmap = Source as BitmapSource;
            string line = $"{Name} {bitmap?.PixelWidth ?? 0}x{bitmap?.PixelHeight ?? 0}".Trim();
            return RenderTransform == null ? line : string.Format(CultureInfo.InvariantCulture, "{0} scale {1} rotation {2}", line, RenderTransform.ScaleX, RenderTransform.Rotation);
        }
    }

    public class ListBox : FrameworkElement
    {
        public List<object> Items { get; } = new List<object>();
        public DataTemplate ItemTemplate { get; set; }
        public object SelectedItem { get; set; }

        /// <summary>Builds ItemTemplate once per item, its bindings read from that item.</summary>
        public IEnumerable ItemsSource
        {
            set
            {
                Items.Clear();
                foreach (var item in value ?? new object[0])
                    Items.Add(Xaml.Build(ItemTemplate.Root, ItemTemplate.Page, null, item));
            }
        }

        /// <summary>Plain items as text; template items as their parts' lines, the selected one marked.</summary>
        internal override string Describe() => Name + ":" + string.Concat(Items.Select((item, i) => "\n  " + (item == SelectedItem ? "> " : "") + (i + 1) + ". "
            + (item is UIElement element ? string.Join(" ", All(element).Select(e => e.Describe()).Where(d => d != null)) : item)));
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;
    }

    public static class Colors
    {
        public static Color Purple => new Color { A = 255, R = 128, B = 128 };
        public static Color Yellow => new Color { A = 255, R = 255, G = 255 };
    }

    public class ImageSource
    {
    }

    public class CompositeTransform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double Rotation { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        internal SKBitmap Bitmap;
        /// <summary>
        /// Before any picture is set, Bitmap is null and both sizes throw, whereas Silverlight's
        /// BitmapSource reports 0.
        /// </summary>
        public int PixelWidth => Bitmap.Width;
        public int PixelHeight => Bitmap.Height;

        /// <summary>Decodes the picture from the stream's current position, replacing pixels and size.</summary>
        public void SetSource(Stream streamSource)
        {
            Bitmap = SKBitmap.Decode(streamSource);
        }
    }

    public class BitmapImage : BitmapSource
    {
    }

    public class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(BitmapSource source)
        {
            // Shares the source's SKBitmap rather than copying its pixels as Silverlight's
            // WriteableBitmap does, so both objects hold one bitmap.
            Bitmap = source.Bitmap;
        }

        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            Bitmap = new SKBitmap(pixelWidth, pixelHeight);
        }
    }

    public static class Extensions
    {
        /// <summary>Scales to exactly targetWidth x targetHeight and writes a JPEG at the quality asked.</summary>
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            using var scaled = bitmap.Bitmap.Resize(new SKImageInfo(targetWidth, targetHeight), new SKSamplingOptions(SKFilterMode.Linear));
            using var jpeg = scaled.Encode(SKEncodedImageFormat.Jpeg, quality);
            jpeg.SaveTo(targetStream);
        }
    }
}
