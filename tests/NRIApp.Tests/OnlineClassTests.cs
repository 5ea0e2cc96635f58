/*
 * Drives the app through the Phone host with text commands to check an online class's detail page
 * and its checkout. Both tests start from OpenClass, and each gets its own phone that the using
 * declaration disposes. Assertions read either the rendered screen text or AllNotes, where alert
 * lines such as validation and payment messages are checked.
 */
using Host;
using Xunit;

namespace NRIApp.Tests
{
    public class OnlineClassTests
    {
        /// <summary>
        /// Shared route to the first entry of the Music Teachers list and on to its View more page;
        /// the caller owns the returned phone and must dispose it.
        /// </summary>
        private static Phone OpenClass()
        {
            var phone = Phone.Start();
            phone.Run("tap Music Teachers");
            phone.Run("select listdata 1");
            phone.Run("tap View more");
            return phone;
        }

        [Fact]
        public void A_class_shows_what_it_teaches_its_timings_and_its_doubts_a_page_at_a_time()
        {
            using var phone = OpenClass();

            var screen = phone.Screen();
            Assert.Contains("== Carnatic Vocal for Beginners", screen);
            // The two seat lines cover both booking states: a partly booked batch reads as filling
            // fast and a full one as sold out.
            foreach (var line in new[] { "Two simple geethams", "Week 4: First geetham", "3 of 6 seats left\nFilling fast", "0 of 6 seats left\nSold out" })
                Assert.Contains(line, screen);

            phone.Run("tap Doubts");
            // The Doubts page shows three rows at first, and a later doubt appears only after
            // scrolling loads the next page.
            Assert.Equal(3, LocalServiceTests.Rows(phone).Length);
            phone.Run("scroll listViewContent");
            Assert.Contains("Is there homework? | About ten minutes of practice a day.", phone.Screen());

            // Two backs return to where All online classes is reachable; booking class 2, which
            // has no open batch, raises an alert instead of opening checkout.
            phone.Run("back");
            phone.Run("back");
            phone.Run("tap All online classes");
            phone.Run("tap Book a Class 2");
            Assert.Contains("alert: Tabla Basics - No batch of this class is open for booking. [OK]", phone.AllNotes);
        }

        [Fact]
        public void The_checkout_prices_a_referral_code_checks_the_card_and_the_declined_order_stays_unpaid()
        {
            using var phone = OpenClass();
            // The first Book now asks for sign-in, so the test signs in and taps Book now again to
            // reach checkout with the user's name shown.
            phone.Run("tap Book now");
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtpassword priya123");
            phone.Run("tap Sign in");
            phone.Run("tap Book now");
            Assert.Contains("lblusername: Priya Sharma", phone.Screen());
            // The figures imply a base price of 120: a 3% fee of 3.60, plus tax of 9.90, gives 120
            // + 3.60 + 9.90 = 133.50.
            Assert.Contains("Convenience Fee (3%)\n+$3.60\nTax\n+$9.90\nTotal Amount\n$133.50", phone.Screen());

            phone.Run("type etcoupon BOGUS");
            phone.Run("tap Apply Referral Code");
            Assert.Contains("alert: Checkout - Invalid referral code. [OK]", phone.AllNotes);
            // The valid code takes off 12.00, which is 10% of 120, while the fee and tax lines
            // stay the same, so 133.50 − 12 = 121.50; Remove brings back 133.50.
            phone.Run("type etcoupon nri10");
            phone.Run("tap Apply Referral Code");
            Assert.Contains("Referral Discount\n-$12.00\n", phone.Screen());
            Assert.Contains("Total Amount\n$121.50", phone.Screen());
            phone.Run("tap Remove");
            Assert.Contains("Total Amount\n$133.50", phone.Screen());
            Assert.DoesNotContain("Referral Discount", phone.Screen());

            phone.Run("tap CONTINUE TO PAY");
            // Expiry month is the first missing card field reported; the steps below pick a month
            // and year, then a city suggestion and an address, before paying again.
            Assert.Contains("alert: Checkout - Please select the card's expiry month. [OK]", phone.AllNotes);
            phone.Run("tap Expiry month");
            phone.Run("tap March");
            phone.Run("tap Expiry year");
            phone.Run("tap 2029");
            phone.Run("type txtcity Da");
            phone.Run("tap Dallas, TX");
            phone.Run("tap 1200 Main St, Dallas");
            phone.Run("tap CONTINUE TO PAY");
            Assert.Contains("alert: Checkout - Payment declined. Your card was declined. The order LS1 is not paid. [OK]", phone.AllNotes);

            // After the decline the seat count is still 3 of 6, so an unpaid order holds no seat.
            phone.Run("back");
            phone.Run("back");
            phone.Run("tap View more");
            Assert.Contains("3 of 6 seats left", phone.Screen());
        }
    }
}
