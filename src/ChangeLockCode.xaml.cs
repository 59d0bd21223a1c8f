/*
 * Changes the lock code, which is stored as the first line of the isolated-storage file
 * "lockCode". Both fields must be non-blank and the old code must match the stored one exactly.
 * The file is then rewritten with the new code and the page goes back.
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
    public partial class ChangeLockCode : PhoneApplicationPage
    {
        public ChangeLockCode()
        {
            InitializeComponent();
        }

        private void createalbumbtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (oldLockCodetxt.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Old lock code required.");
                    return;
                }
                if (newLockCodetxt.Text.Trim().Length == 0)
                {
                    MessageBox.Show("New lock code required.");
                    return;
                }
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                // A missing file, or an empty one that yields a null code, throws and ends in the
                // catch message.
                IsolatedStorageFileStream stream = isoStore.OpenFile("lockCode", FileMode.Open, FileAccess.Read);
                StreamReader sm = new System.IO.StreamReader(stream);
                string code = sm.ReadLine();
                sm.Close();
                // The blank checks trim, but this compares the untrimmed text, so " 001" does not
                // match a stored "001".
                if (code.Equals(oldLockCodetxt.Text))
                {
                    // FileMode.Create truncates the file, so the new code replaces the old one
                    // instead of being appended.
                    stream = isoStore.OpenFile("lockCode", FileMode.Create, FileAccess.Write);
                    StreamWriter sc = new System.IO.StreamWriter(stream);
                    sc.WriteLine(newLockCodetxt.Text);
                    sc.Close();
                    NavigationService.GoBack();
                }
                else 
                {
                    MessageBox.Show("Invlaid Old Lock Code.");
                }

            }
            catch
            {
                MessageBox.Show("Can't Change Lock Code.");
            }
        }
    }
}
