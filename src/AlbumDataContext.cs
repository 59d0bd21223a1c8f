/*
 * Opens a LINQ to SQL database stored as a file in the app's isolated storage, creating the file
 * on first use, and maps Images to the LockerImage table.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.IO.IsolatedStorage;

namespace ImageLocker
{
  public  class AlbumDataContext : DataContext
   {
        public Table<LockerImage> Images;
        const String connectionsString = "DataSource=isostore:/blue90.sdf";
        public AlbumDataContext()
          : this(connectionsString)
        { }

        public AlbumDataContext(string connectionString)
            : base(connectionString)
        {
            if (!DatabaseExists())
                CreateDatabase();
        }
    }
}
