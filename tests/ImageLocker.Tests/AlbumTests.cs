/*
 * These tests drive the app with scripted input lines through Run from the Phone base class,
 * starting from the Unlock steps. Each test then checks both the printed screens and the files
 * left in isolated storage, where each album is a file named after the album. The output marks
 * every screen with "--- ", so a test either splits on that marker and indexes the screens or uses
 * Last to get the final one.
 */
using System.Linq;
using Xunit;

namespace ImageLocker.Tests
{
    public class AlbumTests : Phone
    {
        /// <summary>
        /// Unlocks the app and opens the album list, then appends the extra steps. Every screen
        /// index in the list tests therefore counts these opening screens.
        /// </summary>
        static string Albums(params string[] more) => Run(Unlock.Concat(new[] { "tap albumslink" }).Concat(more).ToArray());

        [Fact]
        public void Create_album_makes_its_file_and_opens_it_titled()
        {
            // The name is typed as "  trip " but the file is expected to be "trip", so the name is
            // trimmed before it is checked and stored.
            string output = Run(Unlock.Concat(new[] { "tap createlink", "type albumtxt  trip ", "tap createalbumbtn" }).ToArray());

            Assert.True(Store.FileExists("trip"));
            Assert.StartsWith("--- Album\ntrip\n", Last(output));
        }

        [Fact]
        public void Create_album_refuses_blank_forbidden_and_existing_names()
        {
            // An existing "trip" makes "TRIP" a refused duplicate, so the name check ignores case.
            // "lockCode" is refused because the lock code file already exists.
            Store.CreateFile("trip").Close();

            string output = Run(Unlock.Concat(new[] { "tap createlink", "type albumtxt   ", "tap createalbumbtn",
                "type albumtxt a#b", "tap createalbumbtn", "type albumtxt TRIP", "tap createalbumbtn",
                "type albumtxt lockCode", "tap createalbumbtn" }).ToArray());

            Assert.Contains("message: Album name required.", output);
            Assert.Contains("message: # is not allowed in album name.", output);
            Assert.Contains("message: TRIP is already exists.", output);
            Assert.Contains("message: lockCode is already exists.", output);
            // The refused "lockCode" name must leave the stored code "001" untouched.
            Assert.Equal(new[] { "001" }, Lines("lockCode"));
            Assert.Equal(new[] { "lockCode", "trip" }, Store.GetFileNames().OrderBy(f => f));
            Assert.StartsWith("--- CreateAlbum", Last(output));
        }

        [Fact]
        public void Album_list_shows_albums_searches_by_prefix_and_opens_one()
        {
            // "ttt.jpg" and "lockCode" also exist as files, but the assertions below require the
            // list to leave them out.
            foreach (var file in new[] { "trip", "home", "holiday", "ttt.jpg" })
                Store.CreateFile(file).Close();

            string output = Albums("type searchText ho", "tap searchBtn", "doubletap albumList home");

            // screens[4] is the list before the search and screens[6] is the list after it. Adding
            // a step earlier in the script shifts both indexes.
            var screens = output.Split("--- ");
            Assert.All(new[] { "trip", "home", "holiday" }, album => Assert.Contains(". " + album + "\n", screens[4]));
            Assert.DoesNotContain("lockCode", screens[4]);
            Assert.DoesNotContain("ttt.jpg", screens[4]);
            // The search text "ho" keeps "home" and "holiday" but drops "trip", so the filter
            // matches names by prefix.
            Assert.DoesNotContain("trip", screens[6]);
            Assert.Contains(". home\n", screens[6]);
            Assert.StartsWith("--- Album\nhome\n", Last(output));
        }

        [Fact]
        public void Delete_album_asks_and_deletes_on_OK_only()
        {
            Store.CreateFile("trip").Close();

            // The first confirmation is answered Cancel and the second OK. Only the OK should
            // delete the album.
            string output = Albums("select albumList trip", "tap nextbtn", "Cancel", "tap nextbtn", "OK", "tap backbtn");

            Assert.Equal(2, output.Split("message: Confirm delete album trip ?").Length - 1);
            // [^2] is the list printed after the delete and before backbtn.
            Assert.DoesNotContain("trip", output.Split("--- ")[^2]);
            Assert.False(Store.FileExists("trip"));
            Assert.StartsWith("--- CreateAlbum", Last(output));
        }

        [Fact]
        public void Album_page_goes_on_to_its_photos_and_its_slide_show()
        {
            // The name contains a space, and the doubletap step still selects it. This shows the
            // item name runs to the end of the input line.
            Store.CreateFile("my trip").Close();

            string output = Albums("doubletap albumList my trip", "tap photosbtn", "back", "tap slideshowbtn");

            Assert.Contains("--- AddImage\nmy trip\n", output);
            Assert.Contains("--- Album\nmy trip\n", output.Split("--- AddImage")[1]);
            Assert.StartsWith("--- SlideShow", Last(output));
        }
    }
}
