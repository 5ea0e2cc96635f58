using System.Linq;
using Host;
using NRIApp.Controls;
using NRIApp.DayCare.Features.Post.Views;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xunit;

namespace NRIApp.Tests
{
    public class DayCarePostTests
    {
        /// <summary>Ticks the checklist, signs in, and chooses Home Daycare, Full-time.</summary>
        private static Phone ToPrices()
        {
            // The caller owns the returned phone and must dispose it; both tests do so with using.
            var phone = Phone.Start();
            phone.Run("tap Post a DayCare ad");
            foreach (var doc in new[] { "Erly", "Medical", "Black", "nri", "Postlic" })
                phone.Run("tap " + doc);
            // After the checklist's Next the sign-in fields are shown, so the credentials are
            // typed before the next Next.
            phone.Run("tap Next");
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtpassword priya123");
            phone.Run("tap Sign in");
            phone.Run("tap Next");
            // The same list is selected twice. By the summary above, the first choice is the
            // category and the second the care type, so swapping the lines changes what is chosen.
            phone.Run("select CategoryFirstView 2");
            phone.Run("select CategoryFirstView 1");
            return phone;
        }

        /// <summary>
        /// Works only while the top page is a Page holding a CustomMap named mapcurrent; otherwise
        /// the cast or the lookup fails rather than giving a default.
        /// </summary>
        private static Position MapCentre(Phone phone) => ((Page)phone.Top).FindByName<CustomMap>("mapcurrent").Position;

        [Fact]
        public void A_daycare_ad_needs_every_document_a_price_and_takes_the_place_picked_on_the_map()
        {
            // This phone only checks the checklist, and the using block disposes it before
            // ToPrices starts a fresh one.
            using (var phone = Phone.Start())
            {
                phone.Run("tap Post a DayCare ad");
                phone.Run("tap Erly");
                phone.Run("tap Next");
                // With only Erly ticked, Next is refused and the Medical document is named twice:
                // as a toast, and inline under its row with an error image.
                Assert.Contains("toast: Please tick Medical fitness document", phone.AllNotes);
                Assert.Contains("image nerror.png (tap)\nMedical: Medical fitness document (tap)\nPlease tick Medical fitness document", phone.Screen());
            }

            using var posting = ToPrices();
            Assert.Contains("Children (5-12 yrs)", posting.Screen());
            posting.Run("tap Next");
            // No weekly price has been entered yet, so Next is refused; the toddler price alone
            // then lets the flow go on.
            Assert.Contains("alert: DayCare - Please enter the weekly price for at least one age group. [OK]", posting.AllNotes);
            posting.Run("type toddlerprice 180");
            posting.Run("tap Select here");
            posting.Run("type searchplace plano");
            // Picking the first search result sets both the location line and the map centre,
            // which MapCentre reads as latitude 33.0198.
            posting.Run("select placelist 1");
            Assert.Contains("currentlocation: 4000 W Parker Rd, Plano", posting.Screen());
            Assert.Equal(33.0198, MapCentre(posting).Latitude);
            posting.Run("tap Next");
            // The place chosen on the price page is carried to Post5th. Change there runs the same
            // search, so a new pick replaces both the line and the map centre.
            Assert.IsType<Post5th>(posting.Top);
            Assert.Contains("currentlocation: 4000 W Parker Rd, Plano", posting.Screen());
            posting.Run("tap Change");
            posting.Run("type searchplace skillman");
            posting.Run("select placelist 1");
            Assert.Contains("currentlocation: 9000 Skillman St, Dallas", posting.Screen());
            Assert.Equal(32.90, MapCentre(posting).Latitude);
            posting.Run("tap Next");
            Assert.Contains("packagename: Home Daycare listing", posting.Screen());
        }

        [Fact]
        public void The_package_shows_a_coupon_lowers_its_total_and_the_card_is_declined()
        {
            using var phone = ToPrices();
            phone.Run("type infantprice 220");
            // The typecount picker takes its entry 1 alongside the infant price.
            phone.Run("pick typecount 1");
            // The location line is taken as shown, so the check after back and Next holds for
            // whatever place the page starts with. A latitude other than 0 shows the map was
            // centred rather than left at a default Position.
            var place = phone.Screen().Split('\n').First(l => l.StartsWith("currentlocation: "));
            phone.Run("tap Next");
            phone.Run("back");
            phone.Run("tap Next");
            Assert.Contains(place, phone.Screen());
            Assert.NotEqual(0, MapCentre(phone).Latitude);
            phone.Run("tap Next");
            Assert.Contains("packagename: Home Daycare listing\nvaliditydays: Valid for 30 days\npackamt: $29.99", phone.Screen());
            phone.Run("tap I have a coupon code");
            phone.Run("type entrycoupon SAVE50");
            phone.Run("tap Apply");
            // SAVE50 is rejected with an alert, and the lower-case care20 then applies. $6.00 is
            // 20% of $29.99 (5.998) rounded to cents, and 29.99 minus 6.00 leaves $23.99.
            Assert.Contains("alert: Payment - This coupon code is not valid. [OK]", phone.AllNotes);
            phone.Run("type entrycoupon care20");
            phone.Run("tap Apply");
            Assert.Contains("discntamt: Discount: $6.00\ntotalamt: Total: $23.99", phone.Screen());

            phone.Run("type lblcardnumber 4111111111111111");
            phone.Run("type lblname Priya Sharma");
            // The expiry month and year are set by tapping the field and then an entry of the list
            // it opens.
            phone.Run("tap lblexpdate");
            phone.Run("tap March");
            phone.Run("tap lblexpyear");
            phone.Run("tap 2029");
            phone.Run("type lblcvv 123");
            phone.Run("type lblemail priya@example.com");
            phone.Run("type lblph 2145550190");
            phone.Run("tap Pay");
            // Typing part of the city is not enough: Pay is refused until a suggested city is
            // tapped.
            Assert.Contains("alert: Payment - Please choose the billing city. [OK]", phone.AllNotes);
            phone.Run("type lblcity Dal");
            phone.Run("tap Dallas, TX");
            phone.Run("tap Pay");
            // With every field filled, the alert reports the payment itself, which is declined for
            // order DC1.
            Assert.Contains("alert: Payment - Your card was declined. The order DC1 is not paid. [OK]", phone.AllNotes);
        }
    }
}
