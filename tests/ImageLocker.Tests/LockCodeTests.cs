/*
 * These tests cover the lock screen, the About page reached from it, the main menu links and
 * changing the lock code. Each test feeds input through Run and reads the "lockCode" file, which a
 * fresh store seeds with "001".
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ImageLocker.Tests
{
    public class LockCodeTests : Phone
    {
        [Fact]
        public void The_stored_code_unlocks_and_wrong_or_empty_codes_do_not()
        {
            Assert.StartsWith("--- MainPage", Last(Run(Unlock)));

            // A wrong code, an empty code and "001 " with a trailing space are all rejected.
            // Unlike album names, the unlock code is compared without trimming.
            string output = Run("type unlocktxt 002", "tap createalbumbtn", "type unlocktxt", "tap createalbumbtn", "type unlocktxt 001 ", "tap createalbumbtn");

            Assert.Equal(3, Regex.Matches(output, "message: Invalid Lock Code.").Count);
            Assert.StartsWith("--- LockCode", Last(output));
        }

        [Fact]
        public void About_opens_from_the_lock_screen_and_back_returns()
        {
            // button1 on the lock screen opens About, and "back" returns to the lock screen.
            string output = Run("tap button1", "back");

            Assert.Contains("--- About", output);
            Assert.StartsWith("--- LockCode", Last(output));
        }

        [Fact]
        public void Main_menu_links_open_their_pages()
        {
            string output = Run(Unlock.Concat(new[] { "tap createlink", "back", "tap albumslink", "back", "tap changelink" }).ToArray());

            Assert.Contains("--- CreateAlbum", output);
            Assert.Contains("--- AlbumView", output);
            Assert.StartsWith("--- ChangeLockCode", Last(output));
        }

        [Fact]
        public void A_changed_code_goes_back_and_unlocks_instead_of_the_old_one()
        {
            // createalbumbtn is also the submit button on the unlock and change pages. The new
            // code "4 2" is stored verbatim, space included. After going back, the old "001" fails
            // once and "4 2" then unlocks.
            string output = Run(Unlock.Concat(new[] { "tap changelink", "type oldLockCodetxt 001", "type newLockCodetxt 4 2", "tap createalbumbtn", "back",
                "type unlocktxt 001", "tap createalbumbtn", "type unlocktxt 4 2", "tap createalbumbtn" }).ToArray());

            Assert.Equal(new[] { "4 2" }, Lines("lockCode"));
            Assert.Contains("--- ChangeLockCode\n", output);
            Assert.Single(Regex.Matches(output, "message: Invalid Lock Code."));
            Assert.StartsWith("--- MainPage", Last(output));
        }

        [Fact]
        public void Change_needs_both_codes_and_the_right_old_one()
        {
            // The steps check, in order: a new code with no old code, then an old code of only
            // spaces, then an old "001" with the new code cleared, then a wrong old "009". The
            // first two both give "Old lock code required.", which is why that message is counted
            // twice.
            string output = Run(Unlock.Concat(new[] { "tap changelink", "type newLockCodetxt 5", "tap createalbumbtn",
                "type oldLockCodetxt  ", "tap createalbumbtn", "type newLockCodetxt", "type oldLockCodetxt 001", "tap createalbumbtn",
                "type oldLockCodetxt 009", "type newLockCodetxt 5", "tap createalbumbtn" }).ToArray());

            Assert.Equal(2, Regex.Matches(output, "message: Old lock code required.").Count);
            Assert.Contains("message: New lock code required.", output);
            Assert.Contains("message: Invlaid Old Lock Code.", output);
            // No failed attempt may change the stored code.
            Assert.Equal(new[] { "001" }, Lines("lockCode"));
            Assert.StartsWith("--- ChangeLockCode", Last(output));
        }
    }
}
