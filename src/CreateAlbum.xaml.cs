/*
 * Creates an album as an empty isolated-storage file named by the trimmed text, then hands the
 * name to the album page through the "album" state entry. The name must be non-blank, contain none
 * of a fixed set of punctuation characters, and differ, ignoring case, from every existing
 * non-JPEG file. Any exception shows a generic failure message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;

namespace ImageLocker
{
    public partial class CreateAlbum : PhoneApplicationPage
    {
        public CreateAlbum()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void createalbumbtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (albumtxt.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Album name required.");
                    return;
                }
                int index = -1;
                if ((index=albumtxt.Text.Trim().IndexOfAny(new char[] { '!', '@', '.', '-', '&', '^', '*', '(', ')', '|', '+', '\\', '|', '[', ']', '/', '?', '#', '$', '~', '`', '+', '=' }))!=-1)
                {
                    // index is a position in the trimmed text, so the message names the first
                    // offending character: "My.Trip" reports ".".
                    MessageBox.Show(albumtxt.Text.Trim()[index]+" is not allowed in album name.");
                    return;
                }
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                string[] fileName = isoStore.GetFileNames();
                for (int i = 0; i < fileName.Length; i++)
                {
                    // The check ignores case, so "trip" blocks "Trip". The "lockCode" file is not
                    // excluded, so that name is also reported as existing.
                    if (!fileName[i].EndsWith(".jpg") && fileName[i].ToLower().Equals(albumtxt.Text.Trim().ToLower()))
                    {
                        MessageBox.Show(albumtxt.Text+ " is already exists.");
                        return;
                    }
                }
                IsolatedStorageFileStream stream = isoStore.CreateFile(albumtxt.Text.Trim());
                // The file is closed at once and has no content yet; its existence is what marks
                // the album.
                stream.Close();
                PhoneApplicationService.Current.State.Add("album", albumtxt.Text.Trim());
                NavigationService.Navigate(new Uri("/Album.xaml", UriKind.Relative));
            }
            catch
            {
                MessageBox.Show("Can't Create Album.");
            }

        }
    }
}
