/*
 * Walks the Roommates posting flow from choosing a category to the new ad's detail page. Each
 * required choice is first skipped to check its alert, the pickers are filled by label and read
 * back from their text fields, and sign-in is requested partway before the description page.
 */
using Host;
using Xunit;

namespace NRIApp.Tests
{
    public class RoommatesPostTests
    {
        [Fact]
        public void A_posted_roommate_ad_keeps_the_choices_and_text_and_its_detail_shows_them()
        {
            using var phone = Phone.Start();
            phone.Run("tap Roommates");
            phone.Run("select categorylist 1");
            phone.Run("select offerwanted 1");
            phone.Run("tap Next");
            phone.Run("tap Female");
            phone.Run("type txtrent 700");
            phone.Run("tap Next");
            // Gender and rent alone are not enough; price mode is the next required choice.
            Assert.Contains("alert: Post a Roommates ad - Please select the price mode. [OK]", phone.AllNotes);

            // Each pair taps a picker by its label and then the option; the chosen text then shows
            // in that picker's field.
            foreach (var (list, choice) in new[] { ("Price mode", "/month"), ("Stay period", "Long term (6+ months)"), ("Accommodates", "2"), ("Attached bath", "Shared bath") })
            {
                phone.Run("tap " + list);
                phone.Run("tap " + choice);
            }
            var screen = phone.Screen();
            foreach (var shown in new[] { "pricemodetxt: /month", "leasetypetxt: Long term (6+ months)", "accomodatestxt: 2", "attachedbathtxt: Shared bath" })
                Assert.Contains(shown, screen);

            // Next asks for sign-in first, and after signing in Next is tapped again to reach the
            // description page.
            phone.Run("tap Next");
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtpassword priya123");
            phone.Run("tap Sign in");
            phone.Run("tap Next");
            phone.Run("type adtitle Bright room near Legacy West");
            phone.Run("tap Submit");
            Assert.Contains("alert: Room Description - Please enter the ad description. [OK]", phone.AllNotes);
            phone.Run("type ADdescription Quiet, vegetarian household.");
            phone.Run("tap Submit");

            // A successful submit lands on the new ad's own detail, which repeats each choice and
            // both texts.
            screen = phone.Screen();
            Assert.Contains("== Bright room near Legacy West", screen);
            foreach (var line in new[] { "$700\n/month", "Female preferred", "Long term (6+ months)", "Accommodates 2", "Shared bath", "Posted by Priya Sharma", "Quiet, vegetarian household." })
                Assert.Contains(line, screen);
        }
    }
}
