using System.Linq;
using Host;
using Xunit;
using static NRIApp.Tests.LocalServiceTests;

namespace NRIApp.Tests
{
    public class DayCareTests
    {
        [Fact]
        public void Providers_come_featured_then_nearest_a_page_at_a_time_filter_sort_hide_and_reach_30_miles()
        {
            using var phone = Phone.Start();
            phone.Run("tap DayCare");
            // The first page holds three providers. A row's details are joined by " | | | ", and
            // its address ends with the distance in miles.
            Assert.Equal(new[] { "Little Lotus Daycare", "Kiddie Garden Center", "Ananya Nanny Care" }, Rows(phone).Select(r => r.Split(" (tap)")[0]));
            Assert.Contains("Mon - Fri | | | 7:00 AM - 6:30 PM | | | $260/week | | | 40 children | Meals", Rows(phone)[0]);
            Assert.Contains("6200 Gaston Ave, Dallas · 1.6 mi", Rows(phone)[0]);
            // Scrolling to the last row loads the next page, taking the list from three rows to
            // five.
            phone.Run("scroll listdata");
            Assert.Equal(5, Rows(phone).Length);

            phone.Run("tap Filter");
            // The filter menu is reopened for each choice. Two chosen filters give filtrcnt 2 and
            // leave one matching provider.
            phone.Run("tap Category: Home Daycare");
            phone.Run("tap Filter");
            phone.Run("tap Care: Full-time");
            Assert.Contains("filtrcnt: 2", phone.Screen());
            Assert.Single(Rows(phone), r => r.StartsWith("Tiny Steps Daycare"));
            phone.Run("tap Filter");
            phone.Run("tap Clear filters");
            phone.Run("tap Sort by");
            phone.Run("tap Name (A-Z)");
            Assert.StartsWith("Ananya Nanny Care", Rows(phone)[0]);

            // After the first close image is tapped, only these three providers remain, still in
            // name order.
            phone.Run("tap Closewithbg.png");
            Assert.Equal(new[] { "Ananya Nanny Care", "Little Lotus Daycare", "Sunshine Home Daycare" }, Rows(phone).Select(r => r.Split(" (tap)")[0]));

            // The 30-mile link widens the search, and two scrolls bring the list to six rows, one
            // of them 17.7 miles away. The hidden provider stays out, and no Austin listing
            // appears.
            phone.Run("tap Click here to check listings in 30 miles.");
            phone.Run("scroll listdata");
            phone.Run("scroll listdata");
            Assert.Equal(6, Rows(phone).Length);
            Assert.Contains(Rows(phone), r => r.Contains("4000 W Parker Rd, Plano · 17.7 mi"));
            Assert.DoesNotContain(Rows(phone), r => r.Contains("Austin") || r.Contains("Kiddie"));

            phone.Run("back");
            // With the network off, re-sorting shows the connection error in place of the list.
            // Retry after switching it back on reloads the list, nearest first.
            phone.Network(false);
            phone.Run("tap Sort by");
            phone.Run("tap Nearest");
            Assert.Contains("There seems to be a problem with you Network Connection", phone.Screen());
            phone.Network(true);
            phone.Run("tap Retry");
            Assert.StartsWith("Little Lotus Daycare", Rows(phone)[0]);
        }

        [Fact]
        public void A_provider_shows_its_dates_lists_media_and_rated_reviews_and_goes_on_the_shortlist_once_signed_in()
        {
            using var phone = Phone.Start();
            phone.Run("tap DayCare");
            phone.Run("tap Little Lotus Daycare");
            // Tapping a provider pushes exactly one CareDetail page onto the navigation stack.
            Assert.Single(phone.App.MainPage.Navigation.NavigationStack, p => p is DayCare.Features.Detail.Views.CareDetail);
            var screen = phone.Screen();
            Assert.Contains("14 parents enquired about Little Lotus Daycare this month\nLicensed\nBackground checked", screen);
            // The detail shows two of the four available dates; View all lists all four.
            Assert.Contains("Available dates (2 of 4)", screen);
            Assert.Contains("Languages I speak\nlanguagelist:\n  [1] English\n  [2] Hindi\n  [3] Telugu\nPortfolio\nlist:\n  [1] Montessori certified staff", screen);
            Assert.Contains("Service Areas\nlist:\n  [1] East Dallas", screen);
            // Each star position has its own image: here the fourth is filled and the fifth empty.
            Assert.Contains("valuerating4: image StarFilled.png\nvaluerating5: image StarEmpty.png", screen);
            Assert.Contains("Meera Iyer\nNov 02, 2026\nRated \n5.0\nOur daughter loves her teachers.", screen);

            phone.Run("tap View all");
            Assert.Contains("Available dates (4 of 4)", phone.Screen());
            Assert.Contains("  [4] Thu, Dec 17: 10:00 AM", phone.Screen());
            // Tapping a photo or the play image hands the media address to the phone, which
            // records it as an opened note.
            phone.Run("tap https://media.app.example/daycare/lotus1.jpg");
            phone.Run("tap play.png");
            Assert.Contains("opened: https://media.app.example/daycare/lotus1.jpg", phone.AllNotes);
            Assert.Contains("opened: https://media.app.example/daycare/lotus-tour.mp4", phone.AllNotes);
            phone.Run("tap Share");
            // The shared text joins the provider name, reviewer, rating and comment, and ends in a
            // space.
            Assert.Contains("shared: Little Lotus Daycare - Meera Iyer rated 5.0: Our daughter loves her teachers. ", phone.AllNotes);
            phone.Run("tap Comment");
            phone.Run("type prompt Glad to hear it");
            Assert.Contains("alert: Comment - Your comment has been posted. [OK]", phone.AllNotes);

            // Edit Shortlist sends a signed-out user to sign in first, so the tap is repeated
            // after signing in.
            phone.Run("tap Edit Shortlist");
            Assert.Contains("== Sign in", phone.Screen());
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtpassword priya123");
            phone.Run("tap Sign in");
            phone.Run("tap Edit Shortlist");
            Assert.Contains("alert: Shortlist - Little Lotus Daycare is on your shortlist. [OK]", phone.AllNotes);
            // Filters are cleared before Saved Ads, which then lists only the shortlisted
            // provider.
            phone.Run("back");
            phone.Run("tap Filter");
            phone.Run("tap Clear filters");
            phone.Run("tap Saved Ads");
            Assert.Equal(new[] { "Little Lotus Daycare" }, Rows(phone).Select(r => r.Split(" (tap)")[0]));
        }
    }
}
