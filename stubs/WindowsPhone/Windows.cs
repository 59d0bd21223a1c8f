// Stand-in for the Windows Phone platform: System.Windows, with only the members that ImageLocker,
// its views and the example use. Nothing of the phone can be had here; see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using WindowsPhone;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public UIElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
        }

        /// <summary>
        /// Builds the component's tree from its view, "/Assembly;component/X.xaml", embedded in the
        /// component's assembly as "X.xaml".
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            using var view = component.GetType().Assembly.GetManifestResourceStream(path.Substring(path.IndexOf("component/") + 10));
            Xaml.Fill(component, XElement.Load(view), component, (component as FrameworkElement)?.Names, null);
        }

        /// <summary>
        /// Raises UnhandledException for an exception that left an event handler; true when a
        /// handler marked it handled, so the app goes on.
        /// </summary>
        internal bool Handled(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class DependencyObject
    {
    }

    public class UIElement : DependencyObject
    {
        public event EventHandler<GestureEventArgs> Tap;
        public event EventHandler<GestureEventArgs> DoubleTap;
        public CompositeTransform RenderTransform { get; set; }
        internal GestureListener GestureListener;

        internal void OnTap() => Tap?.Invoke(this, new GestureEventArgs());
        internal void OnDoubleTap() => DoubleTap?.Invoke(this, new GestureEventArgs());

        /// <summary>The elements inside this one, for the screen and for finding an item's parts.</summary>
        internal virtual IEnumerable<UIElement> Kids => Enumerable.Empty<UIElement>();

        /// <summary>This element's line on the screen, or null when it shows nothing of its own.</summary>
        internal virtual string Describe() => null;

        internal static IEnumerable<UIElement> All(UIElement element) => new[] { element }.Concat(element.Kids.SelectMany(All));
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>The name scope that LoadComponent fills from x:Name.</summary>
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        public string Name { get; set; }
        public object Tag { get; set; }
        public event RoutedEventHandler Loaded;

        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());

        public object FindName(string name) => Names.TryGetValue(name, out var element) ? element : null;
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    /// <summary>Keeps its XAML, built once per item by ListBox.ItemsSource.</summary>
    public class DataTemplate
    {
        internal XElement Root;
        internal object Page;
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => Show(messageBoxText, null, MessageBoxButton.OK);

        /// <summary>Prints the message; with OKCancel the device reads the answer, a line OK or Cancel.</summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Device.Out.WriteLine("message: " + messageBoxText);
            if (button == MessageBoxButton.OK)
                return MessageBoxResult.OK;
            Device.Out.WriteLine("OK or Cancel?");
            return Device.In.ReadLine()?.Trim() == "OK" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source) => frame.Navigate(source);

        public void GoBack() => frame.GoBack();
    }

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();

        internal NavigationContext(string query)
        {
            foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)))
                QueryString[pair[0]] = Uri.UnescapeDataString(pair.Length > 1 ? pair[1] : "");
        }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

// Imported by the app's pages and never used: one empty type each, so that the usings compile.
namespace System.Windows.Ink { public class Stroke { } }
namespace System.Windows.Media.Animation { public class Storyboard { } }
namespace System.Windows.Documents { public class Run { } }
namespace System.Windows.Resources { public class StreamResourceInfo { } }
