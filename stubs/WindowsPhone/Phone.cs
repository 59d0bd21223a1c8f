// Stand-in for the Windows Phone platform: Microsoft.Phone's pages, frame, gestures, shell and tasks,
// and the XNA media library, with only the members that ImageLocker, its views and the example use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Tasks;
using WindowsPhone;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        internal bool CanGoBack => backStack.Count > 0;

        /// <summary>
        /// "/Page.xaml?k=v": a new instance of the x:Class of the app's Page.xaml, the page before it
        /// kept on the back stack; an unknown page raises NavigationFailed.
        /// </summary>
        public bool Navigate(Uri source)
        {
            // All of it runs inside this call, with Navigated and the new page's Loaded raised
            // before it returns; the phone's frame navigates asynchronously.
            var parts = source.OriginalString.Split('?', 2);
            var app = Application.Current.GetType().Assembly;
            using var view = app.GetManifestResourceStream(parts[0].TrimStart('/'));
            if (view == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType((string)XElement.Load(view).Attribute(Xaml.X + "Class")));
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext(parts.Length > 1 ? parts[1] : "");
            if (Content != null)
                backStack.Push((PhoneApplicationPage)Content);
            Content = page;
            Navigated?.Invoke(this, new NavigationEventArgs());
            page.OnLoaded();
            return true;
        }

        /// <summary>Returns to the same earlier page instance, which gets Loaded again.</summary>
        public void GoBack()
        {
            // Raises no Navigated event, unlike the phone's frame, which raises it on going back
            // too.
            var page = backStack.Pop();
            Content = page;
            page.OnLoaded();
        }
    }

    public static class GestureService
    {
        public static void SetGestureListener(DependencyObject obj, GestureListener value) => ((UIElement)obj).GestureListener = value;
    }

    public class GestureListener
    {
        public event EventHandler<PinchStartedGestureEventArgs> PinchStarted;
        public event EventHandler<PinchGestureEventArgs> PinchDelta;

        internal void Pinch(double distanceRatio, double totalAngleDelta)
        {
            // One pinch raises PinchStarted and one PinchDelta. The toolkit's listener raises many
            // deltas and then PinchCompleted, which this stub lacks.
            PinchStarted?.Invoke(this, new PinchStartedGestureEventArgs());
            PinchDelta?.Invoke(this, new PinchGestureEventArgs { DistanceRatio = distanceRatio, TotalAngleDelta = totalAngleDelta });
        }
    }

    public class PinchStartedGestureEventArgs : EventArgs
    {
    }

    public class PinchGestureEventArgs : EventArgs
    {
        public double DistanceRatio { get; internal set; }
        public double TotalAngleDelta { get; internal set; }
    }
}

namespace Microsoft.Phone.Shell
{
    /// <summary>App.xaml's PhoneApplicationService becomes Current; the device raises Launching and Closing.</summary>
    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }
        public IDictionary<string, object> State { get; } = new Dictionary<string, object>();
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        /// <summary>
        /// Activated and Deactivated are never raised, since only OnLaunching and OnClosing invoke
        /// events here.
        /// </summary>
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        public PhoneApplicationService()
        {
            Current = this;
        }

        internal void OnLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void OnClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    public enum IdleDetectionMode { Enabled, Disabled }

    /// <summary>The status bar; the device shows none of it.</summary>
    public static class SystemTray
    {
        public static void SetIsVisible(DependencyObject element, bool isVisible) { }
        public static void SetOpacity(DependencyObject element, double opacity) { }
        public static void SetBackgroundColor(DependencyObject element, Color color) { }
        public static void SetForegroundColor(DependencyObject element, Color color) { }
        public static void SetProgressIndicator(DependencyObject element, ProgressIndicator progressIndicator) { }
    }

    public class ProgressIndicator
    {
        public bool IsVisible { get; set; }
        public bool IsIndeterminate { get; set; }
        public string Text { get; set; }
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { None, OK, Cancel }

    public class PhotoResult : EventArgs
    {
        public TaskResult TaskResult { get; internal set; }
        public Stream ChosenPhoto { get; internal set; }
        public string OriginalFileName { get; internal set; }
    }

    public class PhotoChooserTask
    {
        public event EventHandler<PhotoResult> Completed;

        /// <summary>The device reads a photo's file path; an empty line cancels.</summary>
        public void Show()
        {
            // Completed is raised before Show returns, whereas the phone leaves the app and raises
            // it later.
            Device.Out.WriteLine("photo path (empty cancels):");
            string path = Device.In.ReadLine()?.Trim();
            Completed?.Invoke(this, string.IsNullOrEmpty(path) ? new PhotoResult { TaskResult = TaskResult.Cancel }
                : new PhotoResult { TaskResult = TaskResult.OK, ChosenPhoto = File.OpenRead(path), OriginalFileName = path });
        }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class MediaLibrary
    {
        /// <summary>Writes the picture into the folder MediaLibrary in the working directory.</summary>
        public void SavePicture(string name, Stream source)
        {
            // Returns no Picture and writes into a folder under the working directory, unlike XNA,
            // which adds the picture to the Saved Pictures album.
            Directory.CreateDirectory("MediaLibrary");
            using var file = File.Create(Path.Combine("MediaLibrary", name));
            source.CopyTo(file);
        }
    }
}
