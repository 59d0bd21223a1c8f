/*
 * Each test creates the album "trip" and opens its photos page through TripPhotos. It then adds
 * SkiaSharp-generated JPEGs and checks the album file, where each photo is one Base64 line, as
 * well as the printed screens. Thumbnails are listed as numbered entries with a checkbox and a
 * 120x120 size.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ImageLocker.Tests
{
    public class PhotoTests : Phone
    {
        static string Photos(params string[] more) => Run(TripPhotos.Concat(more).ToArray());

        /// <summary>
        /// The tap and the file path are joined by a newline, so the photo chooser reads the path
        /// as the next input line.
        /// </summary>
        static string Add(int width, int height) => "tap addbtn\n" + Jpeg(width, height);

        [Fact]
        public void Added_photo_is_a_full_size_line_and_a_numbered_thumbnail_and_a_cancelled_choice_adds_nothing()
        {
            // The empty line cancels the chooser, so the second tap adds nothing. Reopening the
            // page must still list exactly one photo.
            string output = Photos(Add(640, 480), "tap addbtn", "", "back", "tap photosbtn");

            var lines = Lines("trip");
            Assert.Single(lines);
            Assert.Equal("640x480", Size(Convert.FromBase64String(lines[0])));
            // screens[8] is the photos page right after the first add. The 640x480 source is
            // listed at 120x120, while the file keeps it at full size.
            Assert.Contains("imagelist:\n  1. [ ] 1 120x120\n[addbtn]", output.Split("--- ")[8]);
            Assert.Contains("imagelist:\n  1. [ ] 1 120x120\n[addbtn]", Last(output));
        }

        [Fact]
        public void The_eleventh_photo_is_refused()
        {
            // Widths 11 to 21 give the eleven photos distinct sizes.
            string output = Photos(Enumerable.Range(1, 11).Select(i => Add(10 + i, 10)).ToArray());

            Assert.Equal(10, Lines("trip").Length);
            Assert.Contains("message: You can add only 10 photos to a album.", output);
            // "photo path" appears only 10 times. The eleventh tap shows the limit message instead
            // of prompting for a path.
            Assert.Equal(10, output.Split("photo path").Length - 1);
            Assert.Contains("  10. [ ] 10 120x120", Last(output));
        }

        [Fact]
        public void Delete_keeps_the_unchecked_photos_in_order_and_renumbers_them()
        {
            // Photo 4 is checked twice, which unchecks it again. Only photos 1 and 3 are deleted,
            // leaving 200x80 and 400x80, renumbered 1 and 2.
            string output = Photos(Add(100, 80), Add(200, 80), Add(300, 80), Add(400, 80), "check imagelist 1", "check imagelist 3", "check imagelist 4", "check imagelist 4", "tap deletebtn");

            Assert.Equal(new[] { "200x80", "400x80" }, Lines("trip").Select(line => Size(Convert.FromBase64String(line))));
            Assert.Contains("imagelist:\n  1. [ ] 1 120x120\n  2. [ ] 2 120x120\n[addbtn]", Last(output));
        }

        [Fact]
        public void Tapped_thumbnail_opens_its_photo_which_pinch_zooms_and_rotates()
        {
            // "pinch image1 2 30" sets scale 2 and rotation 30. Reading the screens from the end:
            // photo 2 unzoomed, photo 2 zoomed, the AddImage page, then photo 1 reset to scale 1
            // and rotation 0.
            string output = Photos(Add(100, 80), Add(200, 60), "tap imagelist 2", "pinch image1 2 30", "back", "tap imagelist 1");

            var screens = output.Split("--- ");
            Assert.StartsWith("ImageViewer\nimage1 200x60 scale 1 rotation 0\n", screens[^4]);
            Assert.StartsWith("ImageViewer\nimage1 200x60 scale 2 rotation 30\n", screens[^3]);
            Assert.StartsWith("AddImage", screens[^2]);
            Assert.StartsWith("ImageViewer\nimage1 100x80 scale 1 rotation 0\n", screens[^1]);
        }

        [Fact]
        public void Save_writes_the_shown_photo_to_storage_and_the_media_library()
        {
            // Saving photo 2 writes it to "ttt.jpg" in the store and to
            // "MediaLibrary/ImageLocker1.jpg". Both copies must decode to 200x60.
            string output = Photos(Add(100, 80), Add(200, 60), "tap imagelist 2", "tap savebtn");

            Assert.Contains("message: Image saved as ImageLocker1.jpg", output);
            using var saved = Store.OpenFile("ttt.jpg", FileMode.Open);
            var copy = new MemoryStream();
            saved.CopyTo(copy);
            Assert.Equal("200x60", Size(copy.ToArray()));
            Assert.Equal("200x60", Size(File.ReadAllBytes("MediaLibrary/ImageLocker1.jpg")));
        }

        [Fact]
        public void Slide_show_shows_the_first_photo_and_an_empty_album_leaves_it_blank()
        {
            // An empty album shows a 0x0 image, and the pinch still updates its scale and
            // rotation.
            string empty = Photos("back", "tap slideshowbtn", "pinch image1 2 30");

            Assert.StartsWith("--- SlideShow\nimage1 0x0 scale 2 rotation 30\n", Last(empty));
            // Deleting "trip" lets the second run's TripPhotos create the album again, since
            // creating an existing name is refused.
            Store.DeleteFile("trip");

            string output = Photos(Add(300, 200), Add(100, 80), "back", "tap slideshowbtn", "pinch image1 0.5 -90");

            // The slide show opens on the first photo added, 300x200, not the latest one.
            Assert.StartsWith("SlideShow\nimage1 300x200 scale 1 rotation 0\n", output.Split("--- ")[^2]);
            Assert.StartsWith("--- SlideShow\nimage1 300x200 scale 0.5 rotation -90\n", Last(output));
        }
    }
}
