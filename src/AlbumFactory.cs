/*
 * Builds a data context for each album from its own isolated-storage database file, so "Trip"
 * gives "isostore:/Trip.sdf".
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Media;
using System.Windows.Resources;

namespace ImageLocker
{
   public class AlbumFactory
    {
       public static AlbumDataContext GetAlbumDataContext(String albumName)
        {
            return new AlbumDataContext("DataSource=isostore:/"+albumName+".sdf");
        }
    }
}
