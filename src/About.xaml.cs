/*
 * Code-behind for the About page; it only builds its XAML-defined controls and leaves its button
 * handler empty.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace ImageLocker
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
        }

        private void createalbumbtn_Click(object sender, RoutedEventArgs e)
        {
            

        }
    }
}
