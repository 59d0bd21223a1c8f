// Stand-in for the phone itself: after the start and after each action it prints the screen, and it
// reads one action a line (README.md lists them). Messages, prompts and answers share its lines.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace WindowsPhone
{
    public static class Device
    {
        internal static TextReader In = Console.In;
        internal static TextWriter Out = Console.Out;

        static PhoneApplicationFrame Frame => (PhoneApplicationFrame)Application.Current.RootVisual;
        static PhoneApplicationPage Page => (PhoneApplicationPage)Frame.Content;

        /// <summary>
        /// Raises Launching, then runs the actions until the input ends (Closing), the back key leaves
        /// the first page, or an exception that no handler marks handled ends the app.
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            In = input;
            Out = output;
            if (!Act(() => PhoneApplicationService.Current.OnLaunching()))
                return;
            string line;
            while (Act(Show) && (line = In.ReadLine()) != null)
            {
                if (line.Trim() == "back" && !Frame.CanGoBack)
                    break;
                if (!Act(() => Do(line.Split(' ', 3))))
                    return;
            }
            PhoneApplicationService.Current.OnClosing();
        }

        static bool Act(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e) when (Application.Current.Handled(e))
            {
                return true;
            }
            catch (Exception e)
            {
                Out.WriteLine("app ended: " + e.Message);
                return false;
            }
        }

        static void Show()
        {
            Out.WriteLine("--- " + Page.GetType().Name);
            foreach (var line in UIElement.All(Page).Select(e => e.Describe()).Where(d => d != null))
                Out.WriteLine(line);
        }

        static UIElement Item(string list, string number) => (UIElement)((ListBox)Page.FindName(list)).Items[int.Parse(number) - 1];

        static void Do(string[] words)
        {
            switch (words[0])
            {
                case "type":
                    ((TextBox)Page.FindName(words[1])).Text = words.Length > 2 ? words[2] : "";
                    break;
                case "tap" when words.Length > 2:
                    UIElement.All(Item(words[1], words[2])).OfType<Image>().First().OnTap();
                    break;
                case "tap":
                    var element = (UIElement)Page.FindName(words[1]);
                    if (element is Button button)
                        button.OnClick();
                    else
                        element.OnTap();
                    break;
                case "check":
                    var box = UIElement.All(Item(words[1], words[2])).OfType<CheckBox>().First();
                    box.IsChecked = box.IsChecked != true;
                    break;
                case "select":
                case "doubletap":
                    var list = (ListBox)Page.FindName(words[1]);
                    list.SelectedItem = list.Items.FirstOrDefault(i => i.ToString() == words[2]);
                    if (words[0] == "doubletap")
                        list.OnDoubleTap();
                    break;
                case "pinch":
                    var numbers = words[2].Split(' ').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                    ((UIElement)Page.FindName(words[1])).GestureListener.Pinch(numbers[0], numbers[1]);
                    break;
                case "back":
                    Frame.GoBack();
                    break;
                default:
                    Out.WriteLine("unknown action: " + string.Join(" ", words));
                    break;
            }
        }
    }
}
