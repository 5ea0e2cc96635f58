/*
 * Tests the business listing opened from a Home category. It covers paging on scroll, sorting by
 * rating and by distance, and calling a business from its row. It covers search, which switches
 * category or alerts when nothing matches. It also covers the filter with its count of active
 * choices and its reset, the open-now rule, and the offline panel with Retry. Rows turns the
 * screen text into the list's row texts, and other test classes reuse it.
 */
using System.Linq;
using Host;
using Xunit;

namespace NRIApp.Tests
{
    public class LocalServiceTests
    {
        /// <summary>The rows of the list on screen, without their numbers.</summary>
        internal static string[] Rows(Phone phone) =>
            phone.Screen().Split('\n').Where(l => l.StartsWith("  [")).Select(l => l.Substring(l.IndexOf(']') + 2)).ToArray();

        [Fact]
        public void A_category_on_Home_lists_its_businesses_in_the_users_city_a_page_at_a_time()
        {
            using var phone = Phone.Start();

            phone.Run("tap Plumbers");
            Assert.Contains("== Plumbers in Dallas, TX", phone.Screen());
            var rows = Rows(phone);
            // The first page holds three rows, and the loading marker is gone once that page has
            // loaded.
            Assert.Equal(3, rows.Length);
            Assert.Contains("Lone Star Plumbing", rows[0]);
            Assert.DoesNotContain("(loading", phone.Screen());

            // Scrolling to the end adds one row from the next page, and a business in another city
            // never appears.
            phone.Run("scroll listdata");
            rows = Rows(phone);
            Assert.Equal(4, rows.Length);
            Assert.Contains("Garland Leak Fixers", rows[3]);
            Assert.DoesNotContain(rows, r => r.Contains("Bayou City"));
        }

        [Fact]
        public void The_listing_sorts_searches_and_calls_a_business()
        {
            using var phone = Phone.Start();
            phone.Run("tap Plumbers");

            phone.Run("tap Sort by");
            // Rating order puts the highest-rated business first. Distance then reorders the same
            // rows nearest first.
            phone.Run("tap Rating");
            Assert.StartsWith("Garland Leak Fixers", Rows(phone)[0]);
            phone.Run("tap Sort by");
            phone.Run("tap Distance");
            var rows = Rows(phone);
            Assert.Contains("Lone Star", rows[0]);
            Assert.Contains("Trinity", rows[1]);
            Assert.Contains("Garland", rows[2]);

            // Call 3 taps the Call button on the third row, which after the distance sort is the
            // third row shown.
            phone.Run("tap Call 3");
            Assert.Contains("opened: tel:+14695550104", phone.AllNotes);

            phone.Run("tap search24.png");
            // A search that names another service opens that listing in the same city. A search
            // with no match only alerts and leaves the current listing in place.
            phone.Run("type prompt heater");
            Assert.Contains("== Water Heaters in Dallas, TX", phone.Screen());
            Assert.Equal(2, Rows(phone).Length);

            phone.Run("tap search24.png");
            phone.Run("type prompt sitar");
            Assert.Contains("alert: Search - No service matches 'sitar'. [OK]", phone.AllNotes);
            Assert.Contains("== Water Heaters in Dallas, TX", phone.Screen());
        }

        [Fact]
        public void The_filter_narrows_the_listing_counts_its_choices_and_resets()
        {
            using var phone = Phone.Start();
            phone.Run("tap Plumbers");

            phone.Run("tap Filter");
            phone.Run("tap Service types");
            phone.Run("tap Water Heaters");
            phone.Run("tap Miles Range");
            // The slider takes a 'min-max' miles text. The service type and the range each count
            // once toward the number on the Filter button.
            phone.Run("type slidervalue 0-10");
            phone.Run("tap Apply");
            Assert.Contains("Filter (2) (tap)", phone.Screen());
            Assert.Single(Rows(phone), r => r.Contains("Lone Star Plumbing"));

            phone.Run("tap Filter (2)");
            // Changing only the range keeps the count at 2 and changes which single business
            // matches.
            phone.Run("tap Miles Range");
            phone.Run("type slidervalue 10-20");
            phone.Run("tap Apply");
            Assert.Single(Rows(phone), r => r.Contains("Desi Pipe Works"));

            // Desi Pipe Works lists no hours, so it is never open now.
            phone.Run("tap Filter (2)");
            phone.Run("tap Businesses open now");
            phone.Run("tap Apply");
            Assert.Contains("Filter (3) (tap)", phone.Screen());
            Assert.Empty(Rows(phone));
            Assert.Contains("No matching items found.", phone.Screen());

            phone.Run("tap Filter (3)");
            // Reset clears every choice, which restores the three-row first page and the bare
            // Filter label. The single listing page left on the stack shows that Apply refreshes
            // the listing in place.
            phone.Run("tap ResetIcon.png");
            phone.Run("tap Apply");
            Assert.Contains("Filter (tap)", phone.Screen());
            Assert.Equal(3, Rows(phone).Length);
            Assert.Single(phone.App.MainPage.Navigation.NavigationStack, p => p is LocalService.Features.Views.Listing.LS_Listing);
        }

        [Fact]
        public void Open_now_keeps_the_business_open_all_day_and_drops_the_one_without_hours()
        {
            using var phone = Phone.Start();
            phone.Run("tap Plumbers");
            phone.Run("tap Filter");
            phone.Run("tap Businesses open now");
            phone.Run("tap Apply");

            var rows = Rows(phone);
            // A business open all day counts as open now at any hour.
            Assert.Contains(rows, r => r.Contains("Lone Star Plumbing"));
            Assert.DoesNotContain(rows, r => r.Contains("Desi Pipe Works"));
        }

        [Fact]
        public void Offline_the_listing_shows_the_no_internet_panel_until_a_retry_finds_the_network()
        {
            using var phone = Phone.Start();
            phone.Network(false);
            phone.Run("tap Plumbers");
            // Offline, the listing shows the panel and no rows. Retry, with the network back,
            // loads the first page.
            Assert.Contains("There seems to be a problem with you Network Connection", phone.Screen());
            Assert.Empty(Rows(phone));

            phone.Network(true);
            phone.Run("tap Retry");
            Assert.DoesNotContain("Network Connection", phone.Screen());
            Assert.Equal(3, Rows(phone).Length);
        }
    }
}
