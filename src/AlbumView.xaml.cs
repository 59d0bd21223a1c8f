/*
 * Lists and manages albums, where each album is a plain isolated-storage file and every file other
 * than JPEGs and "lockCode" counts as one. On load the list shows all albums. The search button
 * and Load narrow the list to names starting with the search text. The delete button removes the
 * selected album file and refills the list through Load. Double-tapping passes the selected name
 * to the album page through the "album" entry of PhoneApplicationService state. Each handler
 * swallows exceptions, so the list stays as far as it was filled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;

namespace ImageLocker
{
    public partial class AlbumView : PhoneApplicationPage
    {
        public AlbumView()
        {
            InitializeComponent();
        }
     

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                albumList.Items.Clear();
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
               
                string[] fileName = isoStore.GetFileNames();
              
                for (int i = 0; i < fileName.Length; i++)
                {
                    if (!fileName[i].EndsWith(".jpg") && !fileName[i].Equals("lockCode") )
                    {
                        albumList.Items.Add(fileName[i]);
                    }
                }
            }
            catch 
            {
            }
            
        }

        private void searchBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                // This is a prefix match: "Tr" becomes "Tr*" and matches "Trip" and "Travel",
                // while empty text gives "*", the full listing.
                string[] fileName = isoStore.GetFileNames(searchText.Text+"*");
                int i=0;
                albumList.Items.Clear();
                for (i = 0; i < fileName.Length; i++)
                {
                    if (!fileName[i].EndsWith(".jpg") && !fileName[i].Equals("lockCode"))
                    {
                        albumList.Items.Add(fileName[i]);
                    }
                }
            }
            catch 
            {
            }
        }

        private void albumList_DoubleTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            try
            {
                // This return leaves the whole method, so with nothing selected there is no
                // navigation.
                if (albumList.SelectedItem == null)
                {
                    return;
                }
                string albumnam = albumList.SelectedItem.ToString();
                albumList.SelectedItem = null;
                // Dictionary Add throws if an "album" entry is still present. The catch swallows
                // that and the navigation below still runs.
                PhoneApplicationService.Current.State.Add("album", albumnam);
            }
            catch 
            {
            }
            NavigationService.Navigate(new Uri("/Album.xaml", UriKind.Relative));
        }

        public void Load() 
        {
          
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                // Reusing the current search text keeps the active filter on the list that is
                // rebuilt after a delete.
                string[] fileName = isoStore.GetFileNames(searchText.Text+"*");
                int i = 0;
                albumList.Items.Clear();
                for (i = 0; i < fileName.Length; i++)
                {
                    if (!fileName[i].EndsWith(".jpg") && !fileName[i].Equals("lockCode"))
                    {
                        albumList.Items.Add(fileName[i]);
                    }
                }
            }
            catch 
            {
            }
        }

        private void nextbtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (albumList.SelectedItem == null)
                {
                    return;
                }
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                string n = albumList.SelectedItem.ToString();
                MessageBoxResult res = MessageBox.Show("Confirm delete album " + n + " ?", "Confirmation", MessageBoxButton.OKCancel);
                if (res == MessageBoxResult.OK)
                {
                    // The list entry is the album's full file name, so only that file is deleted.
                    isoStore.DeleteFile(n);
                    Load();
                }
            }
            catch
            {
            }
        }

        private void backbtn_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/CreateAlbum.xaml", UriKind.Relative));
        }

    }
}
