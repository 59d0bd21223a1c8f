/*
 * Shows one album as a list of 120-pixel thumbnails and lets the user add or remove photos. Each
 * album is one isolated-storage file named after the album, holding one Base64-encoded full-size
 * JPEG per line. load rebuilds the list from that file, the photo chooser appends a line, and
 * delete rewrites the file without the checked lines and then calls load again. The 1-based number
 * given to each item ties a list entry to its file line, its checkbox and the viewer index.
 * countMain tracks how many photos the list holds and caps additions at ten.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;
using System.IO;
using Microsoft.Phone.Tasks;

namespace ImageLocker
{
    public partial class AddImage : PhoneApplicationPage
    {
        /// <summary>
        /// Replaced from the query string on load; it is also the name of the storage file.
        /// </summary>
        string albumName = "uiouio2973";
        List<ImageItem> list;
        /// <summary>
        /// Number of photos in the album; reset and recounted by load, and incremented on each add.
        /// </summary>
        int countMain = 0;
        int count = 0;
        ProgressIndicator indicator;
        public AddImage()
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
                // A missing "album" key throws here, and the catch then skips the whole setup,
                // including load.
                albumName = NavigationContext.QueryString["album"];
                SystemTray.SetIsVisible(this, true);
                SystemTray.SetOpacity(this, 0.5);
                SystemTray.SetBackgroundColor(this, Colors.Purple);
                SystemTray.SetForegroundColor(this, Colors.Yellow);
                indicator = new ProgressIndicator();
                indicator.IsVisible = true;
                indicator.IsIndeterminate = true;
                indicator.Text = "Please wait while loading album " + albumName;
                SystemTray.SetProgressIndicator(this, indicator);
                PageTitle.Text = albumName;
                // load runs synchronously, so the indicator is hidden only after the list is
                // built.
                load();
                indicator.IsVisible = false;
                SystemTray.SetOpacity(this, 0);
            }
            catch { }
            
        }

        private void addbtn_Click(object sender, RoutedEventArgs e)
        {
            // Ten is the per-album limit; countMain counts the stored photos plus any added since
            // the last load.
            if (countMain >= 10)
            {
                MessageBox.Show("You can add only 10 photos to a album.");
                return;
            }
            var PhotoChooserTask = new PhotoChooserTask();
            PhotoChooserTask.Completed += new EventHandler<PhotoResult>(photoChooser_Completed);
            PhotoChooserTask.Show();
        }



        void photoChooser_Completed(object sender, PhotoResult e)
        {
            // A cancelled or failed choice leaves storage and the list untouched.
            if (e.TaskResult != TaskResult.OK)
            {
                return;
            }
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                // Extract the file name (without extension)
                string imageName = e.OriginalFileName.Substring(e.OriginalFileName.LastIndexOf("\\") + 1,
                                                  e.OriginalFileName.LastIndexOf(".") - e.OriginalFileName.LastIndexOf("\\") - 1);
                // Rewinds the chosen stream so decoding starts from its first byte.
                e.ChosenPhoto.Position = 0;
                BitmapImage image = new BitmapImage();
                image.SetSource(e.ChosenPhoto);
                LockerImage imagecfg = new LockerImage();
                imagecfg.ImageName = "90";
                imagecfg.Locked = true;
                imagecfg.Album = "as";
                imagecfg.Date = DateTime.Now;
                //////////the below code encodes the full image and makes a lower size copy
                MemoryStream ms = new MemoryStream();
                WriteableBitmap b = new WriteableBitmap(image);
                // Re-encodes at full size with orientation 0 and quality 100; data holds the bytes
                // that go into the album file.
                b.SaveJpeg(ms, b.PixelWidth, b.PixelHeight, 0, 100);
                byte[] data = ms.ToArray();
                /////convert a ms of stream to a BitmapImage
                MemoryStream fullimage = new MemoryStream(ms.GetBuffer());
                // SaveJpeg scales to the 120 by 120 size passed to it, so the thumbnail is always
                // 120x120 whatever the source proportions.
                WriteableBitmap imagefull = new WriteableBitmap(120, 120);
                imagefull.SetSource(fullimage);
                MemoryStream lowerStream = new MemoryStream();
                imagefull.SaveJpeg(lowerStream, 120, 120, 0, 100);
                BitmapImage lowerImage = new BitmapImage();
                // Without rewinding after the write, SetSource would start reading at the end of
                // the stream.
                lowerStream.Position = 0;
                lowerImage.SetSource(lowerStream);
                /////these codes are for saving the image in to isolated sotrage
                imagecfg.Image = Convert.ToBase64String(data);
                // Append creates the file if it is absent and adds one Base64 line, matching the
                // one-photo-per-line format that load reads.
                IsolatedStorageFileStream isFileStream = isoStore.OpenFile(albumName, FileMode.Append);
                StreamWriter sw = new StreamWriter(isFileStream);
                sw.WriteLine(imagecfg.Image);
                sw.Close();
                // list is still null if load failed before building it, as for a new album with no
                // file yet.
                if (list == null)
                {
                    list = new List<ImageItem>();
                }
                ImageItem model = new ImageItem();
                model.ImageSource = lowerImage;
                model.LockCheckBox = false;
                count = count + 1;
                countMain = countMain + 1;
                // The new item's number is the incremented count, so the fourth photo gets "4",
                // matching its line in the file.
                model.LockCheckBoxText = countMain.ToString();
                model.ImageName = countMain.ToString();
                model.tap += Image_Tap;
                list.Add(model);
                // Clearing ItemsSource first makes the control re-read the same list instance.
                imagelist.ItemsSource = null;
                imagelist.ItemsSource = list;

            }
            catch
            {

            }
        }
        private void Image_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            try
            {
                Image picture = (Image)sender;
                // Tag is parsed as the item's 1-based number and shifted to a 0-based index for
                // the viewer, so "3" becomes 2.
                int howMay = int.Parse(picture.Tag.ToString());
                howMay = howMay - 1;
                // State.Add throws if "index" or "album" is already stored, and the catch then
                // drops the tap without navigating.
                PhoneApplicationService.Current.State.Add("index", howMay);
                PhoneApplicationService.Current.State.Add("album", albumName);
                NavigationService.Navigate(new Uri("/ImageViewer.xaml", UriKind.Relative));
            }
            catch { }
        }

        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox lockCheck = (CheckBox)sender;
                // The checkbox content is the item's 1-based number, so checkbox "2" updates
                // list[1].
                int checkNum = int.Parse(lockCheck.Content.ToString());
                list[checkNum - 1].LockCheckBox = lockCheck.IsChecked.Value;
            }
            catch { }
        }
        private void load()
        {
            try
            {
                // Reset before opening, so a missing file leaves the count at zero.
                countMain = 0;
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                // FileMode.Open throws when the album has no file yet; the catch then leaves the
                // previous list on screen.
                IsolatedStorageFileStream isFileStream = isoStore.OpenFile(albumName, FileMode.Open);
                StreamReader sr = new StreamReader(isFileStream);
                string line = "";
                int len = 0;
                list = new List<ImageItem>();
                while ((line = sr.ReadLine()) != null)
                {
                    byte[] str = Convert.FromBase64String(line);
                    MemoryStream ms = new MemoryStream(str);
                    BitmapImage image = new BitmapImage();
                    image.SetSource(ms);
                    WriteableBitmap b = new WriteableBitmap(image);
                    MemoryStream lowerStream = new MemoryStream();
                    // Each stored full-size JPEG is decoded and shrunk to a 120x120 thumbnail;
                    // only the thumbnail is kept in the list.
                    b.SaveJpeg(lowerStream, 120, 120, 0, 100);
                    BitmapImage lowerImage = new BitmapImage();
                    lowerStream.Position = 0;
                    lowerImage.SetSource(lowerStream);
                    ImageItem model = new ImageItem();
                    model.ImageSource = lowerImage;
                    model.LockCheckBox = false;
                    // Numbering starts at 1 and follows file order, so item n stands for line n.
                    len = len + 1;
                    model.LockCheckBoxText = len.ToString();
                    model.ImageName = len.ToString();
                    model.tap += Image_Tap;
                    list.Add(model);
                    countMain = countMain + 1;
                }

                isFileStream.Close();
                sr.Close();

                imagelist.ItemsSource = null;
                imagelist.ItemsSource = list;
            }
            catch (Exception)
            {
            }
        }
        private void deletebtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SystemTray.SetIsVisible(this, true);
                SystemTray.SetOpacity(this, 0.5);
                SystemTray.SetBackgroundColor(this, Colors.Purple);
                SystemTray.SetForegroundColor(this, Colors.Yellow);
                indicator = new ProgressIndicator();
                indicator.IsVisible = true;
                indicator.IsIndeterminate = true;
                indicator.Text = "Please wait while removing photo";
                SystemTray.SetProgressIndicator(this, indicator);
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                IsolatedStorageFileStream isFileStream = isoStore.OpenFile(albumName, FileMode.Open);
                StreamReader sr = new StreamReader(isFileStream);
                String line = "";
                var arrayList = new List<string>();
                // Reads one file line per list item in the same order and keeps the lines whose
                // checkbox is unchecked; this depends on list order matching line order, which
                // load and add both keep.
                for (int i = 0; i < list.Count; i++)
                {
                    line = sr.ReadLine();
                    bool check = list[i].LockCheckBox;
                    if (check==false)
                    {
                        arrayList.Add(line);
                    }
                }
                sr.Close();

                // FileMode.Create truncates the file before the kept lines are written back.
                isFileStream = isoStore.OpenFile(albumName, FileMode.Create);
                StreamWriter sw = new StreamWriter(isFileStream);
                for (int i = 0; i < arrayList.Count; i++)
                {
                    sw.WriteLine(arrayList[i]);
                }
                sw.Close();
                // Reloading renumbers the remaining photos from 1 and recounts countMain.
                load();
                indicator.IsVisible = false;
                SystemTray.SetOpacity(this, 0);
            }
            catch
            {
                // Hides the indicator even when reading or writing fails.
                indicator.IsVisible = false;
                SystemTray.SetOpacity(this, 0);
            }
        }
    }
    /// <summary>
    /// Row model for the album list: a thumbnail, the item's 1-based number used as both name and
    /// checkbox text, and whether its checkbox is checked, which marks it for deletion.
    /// </summary>
    public class ImageItem
    {
        public BitmapImage ImageSource { get; set; }
        public string ImageName { get; set; }
        public bool LockCheckBox { get; set; }
        public string LockCheckBoxText { get; set; }
        /// <summary>
        /// Set to Image_Tap on every item the page creates.
        /// </summary>
        public tap_handel tap;
        public delegate void tap_handel(object sender, System.Windows.Input.GestureEventArgs e);
    }
}
