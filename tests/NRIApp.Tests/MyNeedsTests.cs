/*
 * Tests My Needs, where the signed-in user's own ads are grouped by area. Sections open and close
 * when their title is tapped, an empty section says so, and an ad row expands on the first tap and
 * opens on the second. An ad can show its receipt, mail the receipt and show its responses. It can
 * also be disabled and enabled in its listing, removed after a confirmation, edited as a DayCare
 * ad, or upgraded to a paid package; a declined payment leaves the upgrade still on offer.
 */
using Host;
using Xunit;
using static NRIApp.Tests.LocalServiceTests;

namespace NRIApp.Tests
{
    public class MyNeedsTests
    {
        /// <summary>My Needs from Home, signing in first.</summary>
        private static Phone OpenMyNeeds()
        {
            var phone = Phone.Start();
            // After sign-in, the helper taps My Needs again to reach the page itself.
            phone.Run("tap My Needs");
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtpassword priya123");
            phone.Run("tap Sign in");
            phone.Run("tap My Needs");
            return phone;
        }

        [Fact]
        public void Sections_open_and_close_an_empty_one_says_so_and_an_ad_expands_and_opens()
        {
            using var phone = OpenMyNeeds();
            // Sections start collapsed, so each title is followed only by its arrow image.
            Assert.Contains("== My Needs\nLocal Services (tap)\nimage downarrow.png (tap)\nRoommates (tap)", phone.Screen());
            phone.Run("tap Rentals");
            Assert.Contains("You have not posted any Rentals Ads in Lanlerix.com", phone.Screen());
            phone.Run("tap Rentals");
            Assert.DoesNotContain("You have not posted any Rentals Ads", phone.Screen());
            phone.Run("tap Local Services");
            Assert.Contains("Sharma Math Tutoring (tap)\nimage downarrow.png (tap)\nPatel & Rao CPAs (tap)", phone.Screen());
            phone.Run("tap Sharma Math Tutoring");
            Assert.Contains("1500 Main St, Dallas\nSelect Package (tap)\nRemove (tap)\nPatel & Rao CPAs (tap)", phone.Screen());
            // The first tap on an ad expands its details, and the second tap opens its detail
            // page.
            phone.Run("tap Patel & Rao CPAs");
            Assert.Contains("Posted Date\nSep 01, 2026\nLocation \nDallas, TX\nAdtype\nTax Accountants", phone.Screen());
            phone.Run("tap Patel & Rao CPAs");
            Assert.Contains("== Patel & Rao CPAs", phone.Screen());
        }

        [Fact]
        public void An_ad_is_disabled_and_enabled_its_receipt_and_responses_show_a_partial_ad_goes_and_a_daycare_ad_is_edited()
        {
            using var phone = OpenMyNeeds();
            phone.Run("tap Local Services");
            phone.Run("tap Patel & Rao CPAs");
            phone.Run("tap View Receipt");
            // The receipt, the mailed receipt and the responses each report through an alert
            // rather than a new page.
            Assert.Contains("alert: Patel & Rao CPAs - Receipt LS-2041: Patel & Rao CPAs, Basic listing for 12 months, $0.00, Sep 01, 2026 [OK]", phone.AllNotes);
            phone.Run("tap Send Receipt Mail");
            Assert.Contains("alert: Patel & Rao CPAs - The receipt has been mailed to priya@example.com. [OK]", phone.AllNotes);
            phone.Run("tap 1 Responses");
            Assert.Contains("alert: Responses - Ravi Kumar: Do you file ITIN applications? [OK]", phone.AllNotes);

            // Disabling hides the ad from its category listing, and Enable brings it back. The row
            // check looks for the name between separators.
            phone.Run("tap Disable");
            phone.Run("back");
            phone.Run("tap Tax Accountants");
            Assert.DoesNotContain(Rows(phone), r => r.Contains("| Patel & Rao CPAs |"));
            phone.Run("back");
            phone.Run("tap My Needs");
            phone.Run("tap Local Services");
            phone.Run("tap Enable");
            phone.Run("back");
            phone.Run("tap Tax Accountants");
            Assert.Contains(Rows(phone), r => r.Contains("| Patel & Rao CPAs |"));
            phone.Run("back");

            phone.Run("tap My Needs");
            phone.Run("tap Local Services");
            phone.Run("tap Sharma Math Tutoring");
            // Remove asks for confirmation, and Yes takes the ad out of the section at once.
            phone.Run("tap Remove");
            phone.Run("tap Yes");
            Assert.DoesNotContain("Sharma Math Tutoring", phone.Screen());

            phone.Run("tap DayCare");
            phone.Run("tap Edit");
            // Edit opens the DayCare form filled from the ad, and its second step shows the saved
            // price for each age group.
            phone.Run("tap Next");
            Assert.Contains("childrenprice: entry '150'\ntoddlers: Toddlers (1-3 yrs)\ntoddlerprice: entry '200'", phone.Screen());
        }

        [Fact]
        public void A_prime_package_is_chosen_and_its_payment_is_declined_so_the_ad_keeps_its_upgrade()
        {
            using var phone = OpenMyNeeds();
            phone.Run("tap Local Services");
            phone.Run("tap Upgrade");
            phone.Run("tap Prime Gold");
            Assert.Contains("$99.00\nlistdesc:\n  [1] Top of the category for 90 days", phone.Screen());
            phone.Run("tap Continue");
            Assert.Contains("lblprice: $99.00", phone.Screen());
            // A short card number is refused with an alert. The rest of the card form, including a
            // city picked from suggestions, is then filled in before paying.
            phone.Run("type txtcardnumber 4111 1111");
            phone.Run("tap Pay");
            Assert.Contains("alert: Payment - Please enter the 16-digit card number. [OK]", phone.AllNotes);
            phone.Run("type txtcardnumber 4111111111111111");
            phone.Run("type txtcvv 123");
            phone.Run("tap lblexpmonth");
            phone.Run("tap March");
            phone.Run("tap lblexpyear");
            phone.Run("tap 2029");
            phone.Run("type txtcardname Priya Sharma");
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtphone 2145550190");
            phone.Run("type txtcity Dal");
            phone.Run("tap Dallas, TX");
            phone.Run("tap Pay");
            // The decline names the unpaid order. Going back three pages and reopening My Needs
            // shows that Upgrade is still offered.
            Assert.Contains("alert: Payment - Your card was declined. The order PP-1006-pp2 is not paid. [OK]", phone.AllNotes);

            phone.Run("back");
            phone.Run("back");
            phone.Run("back");
            phone.Run("tap My Needs");
            phone.Run("tap Local Services");
            Assert.Contains("Upgrade (tap)", phone.Screen());
        }
    }
}
