/*
 * Checks a seeded roommate ad's detail, its contact form and its report form. OpenAd signs in
 * through the FavoritesTests helper and opens the ad by title from the Roommates tab, so every
 * test starts on the same detail page. Both forms are submitted incomplete first to check their
 * alerts, then completed; each success returns to the ad.
 */
using Host;
using Xunit;

namespace NRIApp.Tests
{
    public class RoommatesTests
    {
        /// <summary>The detail of a seeded roommate ad, opened from the signed-in user's Favorites.</summary>
        private static Phone OpenAd()
        {
            // The Favorites helper signs in with these credentials before the Roommates tab and
            // the ad's title are tapped.
            var phone = FavoritesTests.OpenFavorites("priya@example.com", "priya123");
            phone.Run("tap Roommates");
            phone.Run("tap Room in a 3 bedroom house near UT Dallas");
            return phone;
        }

        [Fact]
        public void An_ad_shows_what_the_server_holds_for_it()
        {
            using var phone = OpenAd();

            var screen = phone.Screen();
            Assert.Contains("== Room in a 3 bedroom house near UT Dallas", screen);
            foreach (var line in new[] { "$650", "Move-in from Jan 01, 2027", "Female preferred", "Long term (6+ months)", "Accommodates 1", "Attached bath",
                "Posted by Kavya N", "Vegetarian kitchen", "0 responses" })
                Assert.Contains(line, screen);
        }

        [Fact]
        public void The_contact_form_sends_nothing_until_its_fields_are_right()
        {
            using var phone = OpenAd();
            phone.Run("tap Respond");

            // The email is typed before the name, yet the name alert comes first, so the name is
            // checked before the email.
            phone.Run("type txtcontactemail kiran@example");
            phone.Run("tap Submit");
            Assert.Contains("alert: Contact Advertiser - Please enter your name. [OK]", phone.AllNotes);
            phone.Run("type txtcontactname Kiran");
            phone.Run("tap Submit");
            Assert.Contains("alert: Contact Advertiser - Please enter a valid email. [OK]", phone.AllNotes);
            phone.Run("type txtcontactemail kiran@example.com");
            phone.Run("type txtcontactphone 2145550188");
            phone.Run("type reasondesc Is the room still free?");
            phone.Run("tap checkbximg");
            Assert.Contains("checkbximg: image CheckBoxChecked.png", phone.Screen());
            phone.Run("tap Submit");
            Assert.Contains("alert: Contact Advertiser - Your message has been sent to the advertiser. [OK]", phone.AllNotes);
            Assert.Contains("== Room in a 3 bedroom house near UT Dallas", phone.Screen());
            // Going back and reopening the ad shows the count raised from 0 responses to 1.
            phone.Run("back");
            Assert.Contains("1 response", phone.Run("tap Room in a 3 bedroom house near UT Dallas"));
        }

        [Fact]
        public void A_report_needs_a_listed_reason_and_closes_once_the_server_keeps_it()
        {
            using var phone = OpenAd();
            phone.Run("tap Report this ad");
            phone.Run("type ReportEmail kiran@example.com");
            phone.Run("type txtcontactphone 2145550188");
            phone.Run("tap Submit");
            Assert.Contains("alert: Report this ad - Please select a reason for reporting this ad. [OK]", phone.AllNotes);

            // The country code picker already holds +1 without any choice being made; only the
            // reason was missing.
            Assert.Contains("countrycode: picker '+1'", phone.Screen());
            phone.Run("tap Reportlist");
            phone.Run("tap Already rented");
            Assert.Contains("Reportlist: entry 'Already rented'", phone.Screen());
            phone.Run("tap Submit");
            Assert.Contains("alert: Report this ad - Thank you. The ad has been reported. [OK]", phone.AllNotes);
            // A kept report closes the form and returns to the ad's detail.
            Assert.Contains("== Room in a 3 bedroom house near UT Dallas", phone.Screen());
        }
    }
}
