/*
 * These tests check that GetAlbumDataContext creates "<album>.sdf" holding a single schema line on
 * the first call. A later call must leave the existing file as it is.
 */
using System.IO;
using Xunit;

namespace ImageLocker.Tests
{
    public class DatabaseTests : Phone
    {
        [Fact]
        public void Album_database_is_made_on_first_use_and_left_as_it_is_after()
        {
            AlbumFactory.GetAlbumDataContext("trip");

            Assert.Equal(new[] { "LockerImage: Id, ImageName, Locked, Album, Date, Image" }, Lines("trip.sdf"));

            // A marker line is appended here. It survives the second call only if that call does
            // not rewrite the file.
            using (var writer = new StreamWriter(Store.OpenFile("trip.sdf", FileMode.Append)))
                writer.WriteLine("kept");
            AlbumFactory.GetAlbumDataContext("trip");

            Assert.Equal("kept", Lines("trip.sdf")[1]);
        }
    }
}
