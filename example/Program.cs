using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ImageLocker;
using WindowsPhone;

namespace Example
{
    /// <summary>
    /// Does the phone's part: creates App, navigates its RootFrame to the start page that
    /// WMAppManifest.xml names, and hands the console to the device.
    /// </summary>
    public static class Program
    {
        public static void Main() => Start(Console.In, Console.Out);

        public static void Start(TextReader input, TextWriter output)
        {
            var app = new App();
            var manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
            string page = (string)manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage");
            app.RootFrame.Navigate(new Uri("/" + page, UriKind.Relative));
            Device.Run(input, output);
        }
    }
}
