/*
 * LINQ to SQL entity for a stored image, whose mapped columns are persisted and whose Image column
 * holds the picture as Base64 text. The bitmap properties, check-box fields and tap delegate are
 * not mapped to columns.
 */
using System;
using System.IO;
using System.Data.Linq.Mapping;
using System.Windows.Media.Imaging;
using System.Windows.Input;

namespace ImageLocker
{
    [Table(Name="LockerImage")]
    public class LockerImage
    {
        /// <summary>
        /// The database assigns Id on insert, so a new object carries the default 0 until then.
        /// </summary>
        [Column(Name = "Id", IsPrimaryKey = true, IsDbGenerated = true, DbType = "Integer IDENTITY NOT NULL")]
        public int Id { get; set; }

        [Column]
        public string ImageName { get; set; }

        [Column]
        public bool Locked { get; set; }

        [Column]
        public string Album { get; set; }

        [Column]
        public DateTime Date { get; set; }

        [Column]
        public string Image { get; set; }

        public BitmapImage ImageSourceFull
        {
            get
            {
                // Image is decoded again on every read, so each access returns a new BitmapImage;
                // the setter discards any value given to it.
                BitmapImage bi = new BitmapImage();
                MemoryStream stream = new MemoryStream(Convert.FromBase64String(Image));
                bi.SetSource(stream);
                return bi;
            }
            set
            {
            }
        }

        public BitmapImage ImageSource
        {
            get
            {
                return ImageSourceFull;
            }
            set
            {
            }
        
        }

        public bool LockCheckBox { get; set; }

        public string LockCheckBoxText { get; set; }


        public delegate void tap_handel(Object sender, GestureEventArgs e);
        public  tap_handel tap;


        public LockerImage()
        { 
          
        }
    }
}
