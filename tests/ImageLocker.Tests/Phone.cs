using System;
using System.IO;
using System.IO.IsolatedStorage;
using SkiaSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImageLocker.Tests
{
    /// <summary>Each test starts from an empty isolated store and media library, and drives the app as a user does.</summary>
    public abstract class Phone
    {
        protected static readonly string[] Unlock = { "type unlocktxt 001", "tap createalbumbtn" };
        protected static readonly string[] TripPhotos = { "type unlocktxt 001", "tap createalbumbtn", "tap createlink", "type albumtxt trip", "tap createalbumbtn", "tap photosbtn" };

        protected static IsolatedStorageFile Store => IsolatedStorageFile.GetUserStoreForApplication();

        protected Phone()
        {
            foreach (var file in Store.GetFileNames())
                Store.DeleteFile(file);
            if (Directory.Exists("MediaLibrary"))
                Directory.Delete("MediaLibrary", true);
        }

        /// <summary>Starts the app as example/ does, with these lines as its input; returns all it printed.</summary>
        protected static string Run(params string[] lines)
        {
            var output = new StringWriter();
            Example.Program.Start(new StringReader(string.Join("\n", lines)), output);
            return output.ToString();
        }

        protected static string Last(string output) => output.Substring(output.LastIndexOf("--- "));

        protected static string[] Lines(string file)
        {
            using var reader = new StreamReader(Store.OpenFile(file, FileMode.Open));
            return reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Writes a JPEG of that size to a temporary file and returns its path.</summary>
        protected static string Jpeg(int width, int height)
        {
            using var bitmap = new SKBitmap(width, height);
            bitmap.Erase(new SKColor((byte)width, (byte)height, 90));
            string path = Path.Combine(Path.GetTempPath(), $"photo{width}x{height}.jpg");
            using var file = File.Create(path);
            bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).SaveTo(file);
            return path;
        }

        protected static string Size(byte[] jpeg)
        {
            using var bitmap = SKBitmap.Decode(jpeg);
            return bitmap.Width + "x" + bitmap.Height;
        }
    }
}
