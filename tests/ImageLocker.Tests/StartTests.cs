/*
 * A first run with no input shows the lock screen and seeds the "lockCode" file with the code
 * "001".
 */
using System.IO;
using Xunit;

namespace ImageLocker.Tests
{
    public class StartTests : Phone
    {
        [Fact]
        public void First_start_shows_the_lock_screen_and_writes_code_001()
        {
            string output = Run();

            Assert.StartsWith("--- LockCode\n", output);
            Assert.Equal(new[] { "001" }, Lines("lockCode"));
        }
    }
}
