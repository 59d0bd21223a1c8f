/*
 * Shows one album's name and sends the user to its photo list or its slideshow. The name arrives
 * in application state under "album" and is removed on load, so the slideshow button can add the
 * same key again. The photo page receives the name through an escaped query string instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using System.Collections.Generic;
using System.IO.IsolatedStorage;

namespace ImageLocker
{
    public partial class Album : PhoneApplicationPage
    {
        public Album()
        {
            InitializeComponent();
        }
        void photo_Completed(object sender, PhotoResult e)
        {
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                string albumName = PhoneApplicationService.Current.State["album"].ToString();
                PhoneApplicationService.Current.State.Remove("album");
                PageTitle.Text = albumName;
            }
            catch
            {

            }
        }

        private void photosbtn_Click(object sender, RoutedEventArgs e)
        {
            // Escaping keeps names with spaces or symbols intact in the query string.
            NavigationService.Navigate(new Uri("/AddImage.xaml?album=" + Uri.EscapeDataString(PageTitle.Text), UriKind.Relative));
        }

        private void slideshowbtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PhoneApplicationService.Current.State.Add("album", PageTitle.Text);
                NavigationService.Navigate(new Uri("/SlideShow.xaml", UriKind.Relative));
            }
            catch
            {
            }
        }

    }
}
