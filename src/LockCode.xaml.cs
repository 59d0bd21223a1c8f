/*
 * Unlocks the app when the entered code exactly equals the first line of the isolated-storage file
 * "lockCode", and on a match navigates to MainPage. On load the file is created with the default
 * code "001" if it is absent. That code stays in force until ChangeLockCode rewrites it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.IO;


namespace ImageLocker
{
    public partial class LockCode : PhoneApplicationPage
    {
        // Constructor
        public LockCode()
        {
            InitializeComponent();
        }

        private void createalbumbtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                IsolatedStorageFileStream stream = isoStore.OpenFile("lockCode", FileMode.Open);
                  StreamReader sm = new System.IO.StreamReader(stream);
                  string code=sm.ReadLine();
                  sm.Close();
                // The text is not trimmed, so "001 " does not match. A null code from an empty
                // file throws and lands in the catch, which shows the same message as a mismatch.
                if (code.Equals(unlocktxt.Text))
                {
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
                else
                {
                    MessageBox.Show("Invalid Lock Code.");
                    return;
                }
                
            }
            catch 
            {
                MessageBox.Show("Invalid Lock Code.");
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                // The file is only created when missing, so a code that was already changed is
                // never reset.
                if (!isoStore.FileExists("lockCode"))
                {
                    IsolatedStorageFileStream st = isoStore.CreateFile("lockCode");
                    StreamWriter sc = new System.IO.StreamWriter(st);
                    sc.WriteLine( "001");
                    sc.Close();
                }
            }
            catch
            {
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
             NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }
    }
}
