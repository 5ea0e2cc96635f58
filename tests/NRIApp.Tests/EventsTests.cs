using System.Linq;
using Host;
using Xunit;

namespace NRIApp.Tests
{
    public class EventsTests
    {
        /// <summary>
        /// Prefix matching counts a button line such as "[Register]" however the line continues,
        /// and also any other line that begins the same way.
        /// </summary>
        private static int Count(Phone phone, string text) => phone.Screen().Split('\n').Count(l => l.StartsWith(text));

        [Fact]
        public void The_listing_shows_the_citys_events_and_banners_loads_more_searches_and_filters()
        {
            using var phone = Phone.Start();
            phone.Run("tap Events");
            // Exactly one search toolbar item is expected.
            Assert.Equal(1, Count(phone, "toolbar: search24.png"));
            Assert.Contains("image https://media.app.example/events/carnatic-banner.jpg (tap)", phone.Screen());
            Assert.Contains("$25 - $60 (tap)", phone.Screen());
            // The first page shows three events, each with either a ticket button or a register
            // button.
            Assert.Equal(3, Count(phone, "[Buy Tickets]") + Count(phone, "[Register]"));

            // The down arrow loads the rest of the list, including a sold-out event, and then
            // disappears. No Houston event appears.
            phone.Run("tap downarrow.png");
            Assert.Contains("[Sold out]", phone.Screen());
            Assert.DoesNotContain("Houston", phone.Screen());
            Assert.DoesNotContain("downarrow.png", phone.Screen());

            phone.Run("tap search24.png");
            phone.Run("type txtsearch dance");
            phone.Run("tap Search");
            Assert.Contains("Bollywood Dance Workshop (tap)", phone.Screen());
            // After searching for dance, only one event with an action button remains.
            Assert.Equal(1, Count(phone, "[Register]") + Count(phone, "[Buy Tickets]"));

            phone.Run("tap Filter");
            // Choosing Festival shows the two festival events and drops the Carnatic one.
            phone.Run("tap Festival");
            Assert.Contains("Diwali Mela 2027 (tap)", phone.Screen());
            Assert.Contains("Holi Color Run (tap)", phone.Screen());
            Assert.DoesNotContain("Carnatic", phone.Screen());
        }

        [Fact]
        public void An_event_shows_its_description_timings_faq_terms_and_ticket_types()
        {
            using var phone = Phone.Start();
            phone.Run("tap Events");
            // The first Buy Tickets on the listing opens that event's page.
            phone.Run("tap Buy Tickets");

            var screen = phone.Screen();
            Assert.Contains("== Diwali Mela 2027", screen);
            // The description is shown as HTML, with the registration-fee note appended under a
            // coloured heading.
            Assert.Contains("web: <p>Food stalls, music and fireworks for the whole family.</p><br/><br/><b style='color:#008ee6'>Registration Fee</b><br/>Kids under 5 enter free.", screen);
            foreach (var line in new[] { "12:00 PM (tap)", " 8:00 PM (tap)", "Tickets are not refundable.", "General Admission (tap)", "+ $3.60 service fee (tap)", "10 left (tap)", "Sales close Jan 15 (tap)" })
                Assert.Contains(line, screen);
            // FAQ answers stay hidden until their question is tapped, and rowdropdown collapses
            // the timings again.
            Assert.DoesNotContain("Yes, parking at Fair Park is free.", screen);

            phone.Run("tap Is parking available?");
            Assert.Contains("Yes, parking at Fair Park is free.", phone.Screen());
            phone.Run("tap rowdropdown");
            Assert.DoesNotContain("8:00 PM (tap)", phone.Screen());
        }

        [Fact]
        public void Quantities_stay_within_the_attendees_the_total_follows_and_the_order_is_declined()
        {
            using var phone = Phone.Start();
            phone.Run("tap Events");
            phone.Run("tap Buy Tickets");
            // The second Buy Tickets is the one on the event page; with no quantity chosen, it
            // only alerts.
            phone.Run("tap Buy Tickets");
            Assert.Contains("alert: Diwali Mela 2027 - Please choose the number of tickets. [OK]", phone.AllNotes);

            phone.Run("tap Select");
            Assert.Contains("General Admission: how many tickets?", phone.Screen());
            // Three General Admission tickets cost $75.00, that is $25 each.
            phone.Run("tap 3");
            Assert.Contains("Total: 3 tickets, $75.00", phone.Screen());

            phone.Run("tap VIP Pass");
            // Two VIP passes make $120.00, $60 each; a third + goes past what this ticket type
            // allows.
            phone.Run("tap +");
            phone.Run("tap +");
            // The quantity rows choose their ticket type anew.
            Assert.Contains("Total: 2 tickets, $120.00", phone.Screen());
            phone.Run("tap +");
            Assert.Contains("alert: Tickets - You can't choose more tickets than this ticket type allows. [OK]", phone.AllNotes);
            // The second + button also leaves the total at two tickets.
            phone.Run("tap + 2");
            Assert.Contains("Total: 2 tickets, $120.00", phone.Screen());
            phone.Run("tap -");
            Assert.Contains("Total: 1 ticket, $60.00", phone.Screen());

            // Buying sends a signed-out user to sign in, so the tap is repeated afterwards. The
            // order is then declined, and the alert carries its order number.
            phone.Run("tap Buy Tickets");
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtpassword priya123");
            phone.Run("tap Sign in");
            phone.Run("tap Buy Tickets");
            Assert.Contains("alert: Diwali Mela 2027 - Payment declined. Your card was declined. The order EV801-1 is not paid. [OK]", phone.AllNotes);
        }

        [Fact]
        public void A_free_event_registers_the_signed_in_user_once()
        {
            using var phone = Phone.Start();
            phone.Run("tap Events");
            // The first Register opens the free event, and the Register on its page asks for
            // sign-in.
            phone.Run("tap Register");
            phone.Run("tap Register");
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtpassword priya123");
            phone.Run("tap Sign in");
            // Once signed in, the free event's page has no buy-tickets button.
            Assert.DoesNotContain("btnbuytickets", phone.Screen());
            phone.Run("tap Register");
            Assert.Contains("alert: Bollywood Dance Workshop - You are registered for Bollywood Dance Workshop. [OK]", phone.AllNotes);
            // Registering a second time is refused with an already-registered alert.
            phone.Run("tap Register");
            Assert.Contains("alert: Bollywood Dance Workshop - You are already registered for Bollywood Dance Workshop. [OK]", phone.AllNotes);
        }
    }
}
