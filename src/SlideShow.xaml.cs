/*
 * Shows album images with pinch zoom and rotation, starting from the first image. On load it reads
 * the album name from the "album" state entry, removes that entry and any "index" entry, and sets
 * index to 0. Load then decodes the line at index from the album file, where each line is one
 * Base64 image, into image1.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Media.Imaging;
using System.IO;
using System.IO.IsolatedStorage;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ImageLocker
{
    public partial class SlideShow : PhoneApplicationPage
    {
        /// <summary>
        /// These are the values captured when a pinch starts. Each delta is applied to them, so a
        /// start scale of 2 with a distance ratio of 0.5 gives a scale of 1.
        /// </summary>
        double initalAngel = 0;
        double initalScale = 0;
        String albumName = null;
        Int32 index = 0;
        

        public SlideShow()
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
                index = 0;
              
                albumName = PhoneApplicationService.Current.State["album"].ToString();

              
                // Removing an absent key does nothing, so clearing "index" is harmless when only
                // "album" was set.
                PhoneApplicationService.Current.State.Remove("index");
                PhoneApplicationService.Current.State.Remove("album");
               

                // Load has no try of its own, so a missing file or a bad line throws here and is
                // swallowed by this catch.
                Load();
            }
            catch 
            {
            }
        }

        public void Load()
        {
            IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
            IsolatedStorageFileStream stream = isoStore.OpenFile(albumName, FileMode.Open);
            StreamReader sr = new System.IO.StreamReader(stream);
            string cstr = "";
            for (int i = 0; i <= index; i++)
            {
                if (i == index)
                {
                    cstr = sr.ReadLine();
                    break;
                }
                sr.ReadLine();
            }
            sr.Close();
            byte[] bt=System.Convert.FromBase64String(cstr);
            MemoryStream memstream = new MemoryStream(bt);
            BitmapImage bi = new BitmapImage();
            bi.SetSource(memstream);
            this.image1.Source = bi;
        }

       
    }
}
