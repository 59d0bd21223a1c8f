/*
 * Shows one album image full-screen, where the user can pinch to zoom and rotate it or save it to
 * the phone's media library. Album files hold one Base64 image per line. On load the page reads
 * the album name and line index from PhoneApplicationService state and removes both entries. Load
 * then decodes that line into image1. str keeps the Base64 text, so saving does not need to read
 * the file again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;
using Microsoft.Xna.Framework.Media;

namespace ImageLocker
{
    public partial class ImageViewer : PhoneApplicationPage
    {
        /// <summary>
        /// Rotation and scale are captured when a pinch starts, and each delta is applied to these
        /// values rather than added up.
        /// </summary>
        double initalAngel = 0;
        double initalScale = 0;
        String albumName = null;
        Int32 index = 0;
        String str = null;
        
        public ImageViewer()
        {
            InitializeComponent();
        }

        private void GestureListener_PinchStarted(object sender, PinchStartedGestureEventArgs e)
        {
            try
            {
                initalScale = transform.ScaleX;
                initalAngel = transform.Rotation;
            }
            catch
            {
            }
        }

        private void GestureListener_PinchDelta(object sender, PinchGestureEventArgs e)
        {
            try
            {
                // For example, starting at scale 1.5, a pinch that doubles the finger distance
                // gives 3.0 on both axes, so the aspect ratio is kept.
                transform.Rotation = initalAngel + e.TotalAngleDelta;
                transform.ScaleX = initalScale * e.DistanceRatio;
                transform.ScaleY = initalScale * e.DistanceRatio;
            }
            catch
            {
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                index = Int32.Parse(PhoneApplicationService.Current.State["index"].ToString());
                albumName=PhoneApplicationService.Current.State["album"].ToString();

                // Once removed, the entries are missing on a later Loaded, which then throws
                // inside the try and keeps the fields and image already shown.
                PhoneApplicationService.Current.State.Remove("index");
                PhoneApplicationService.Current.State.Remove("album");
                Load();
            }
            catch 
            {
            }
        }

        public void Load()
        {
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                IsolatedStorageFileStream stream = isoStore.OpenFile(albumName, FileMode.Open);
                StreamReader sr = new System.IO.StreamReader(stream);
                str = "";
                for (int i = 0; i <= index; i++)
                {
                    if (i == index)
                    {
                        str = sr.ReadLine();
                        break;
                    }
                    sr.ReadLine();
                }
                sr.Close();
                byte[] bt = System.Convert.FromBase64String(str);
                MemoryStream memstream = new MemoryStream(bt);
                BitmapImage bi = new BitmapImage();
                bi.SetSource(memstream);
                this.image1.Source = bi;
            }
            catch 
            {
            }
        }

        private void savebtn_Click(object sender, RoutedEventArgs e)
        {
            IsolatedStorageFileStream stream = null;
            try
            {
                IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                byte[] bt = System.Convert.FromBase64String(str);
                MemoryStream memstream = new MemoryStream(bt);
                BitmapImage bi = new BitmapImage();
                bi.SetSource(memstream);
                // The image is re-encoded as a JPEG at quality 85 into "ttt.jpg", which is
                // overwritten on each save. That file is then reopened for reading and passed to
                // SavePicture. Its .jpg name keeps it out of the album lists.
                stream = isoStore.CreateFile("ttt.jpg");
                WriteableBitmap b = new WriteableBitmap(bi);
                b.SaveJpeg(stream, b.PixelWidth, b.PixelHeight, 0, 85);
                stream.Close();
                stream = isoStore.OpenFile("ttt.jpg", FileMode.Open, FileAccess.Read);
                MediaLibrary media = new Microsoft.Xna.Framework.Media.MediaLibrary();
                media.SavePicture("ImageLocker" + index + ".jpg", stream);
                stream.Close();
                MessageBox.Show("Image saved as ImageLocker"+index+".jpg");
            }
            catch 
            {
                if (stream != null)
                    stream.Close();
                MessageBox.Show("Can't Save Image.");
            }
        }
    }
}
