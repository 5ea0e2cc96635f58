/*
 * Starts the app against its server and reads the rendered screen text to check three things: Home
 * shows every area as a bracketed button, it lists the seeded categories as tappable rows, and it
 * sits inside a navigation page.
 */
using Host;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms keeps one application and one platform per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NRIApp.Tests
{
    public class HomeTests
    {
        [Fact]
        public void Home_shows_the_area_menu_and_the_categories_the_server_holds()
        {
            using var phone = Phone.Start();

            var screen = phone.Screen();
            foreach (var area in new[] { "Local Services", "Local Jobs", "Rentals", "Roommates", "Events", "DayCare", "My Needs", "Favorites" })
                Assert.Contains("[" + area + "]", screen);
            foreach (var category in new[] { "Indian Grocery Stores", "Music Teachers", "Plumbers", "Tax Accountants" })
                Assert.Contains(category + " (tap)", screen);
            // The root must be a NavigationPage, because the other tests push pages and go back
            // through its stack.
            Assert.IsType<NavigationPage>(phone.App.MainPage);
        }
    }
}
