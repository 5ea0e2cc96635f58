using System.Linq;
using Host;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace NRIApp.Tests
{
    public class FavoritesTests
    {
        /// <summary>Favorites from Home, signing in first.</summary>
        internal static Phone OpenFavorites(string email, string password)
        {
            var phone = Phone.Start();
            // The first Favorites tap leads to sign-in, so Favorites is tapped again once signed
            // in. The caller disposes the returned phone.
            phone.Run("tap Favorites");
            phone.Run("type txtemail " + email);
            phone.Run("type txtpassword " + password);
            phone.Run("tap Sign in");
            phone.Run("tap Favorites");
            return phone;
        }

        [Fact]
        public void Five_groups_show_their_counts_and_open_and_close_and_a_user_without_favourites_is_told_so()
        {
            using (var phone = OpenFavorites("priya@example.com", "priya123"))
            {
                // While closed, each group shows its title, its count and a down arrow.
                Assert.Contains("Local Services (tap)\n1 (tap)\nimage downarrow.png (tap)\nTech Jobs (tap)\n1 (tap)", phone.Screen());
                Assert.Contains("Rentals (tap)\n2 (tap)\nimage downarrow.png (tap)\nEvents (tap)\n1 (tap)", phone.Screen());
                // Tapping a header opens the group, turns the arrow up and lists its cards;
                // tapping it again closes the group.
                phone.Run("tap Rentals");
                Assert.Contains("Rentals (tap)\n2 (tap)\nimage uparrow.png (tap)\nFurnished studio in Uptown (tap)", phone.Screen());
                phone.Run("tap Rentals");
                Assert.DoesNotContain("Furnished studio in Uptown", phone.Screen());
                Assert.DoesNotContain("You do not have records.", phone.Screen());
            }
            // The first phone is disposed by its using block. A user with no favourites gets the
            // empty message, and Home still offers Favorites.
            using var arjun = OpenFavorites("arjun@example.com", "arjun123");
            Assert.Contains("Sorry!\nYou do not have records.", arjun.Screen());
            arjun.Run("tap Home");
            Assert.Contains("[Favorites]", arjun.Screen());
        }

        [Fact]
        public void A_favourite_opens_in_its_area_and_its_lister_is_contacted()
        {
            using var phone = OpenFavorites("priya@example.com", "priya123");
            // Each tuple holds a group, a card in it and the title of the page it opens. Run
            // returns the screen after the tap, and the group is tapped again after back to close
            // it.
            foreach (var (group, card, page) in new[] { ("Local Services", "Lone Star Plumbing", "== Lone Star Plumbing"), ("Tech Jobs", "Senior .NET Developer", "== Senior .NET Developer"),
                ("Events", "Festival", "== Diwali Mela 2027"), ("Rentals", "2 BHK apartment near Irving Mall", "== 2 BHK apartment near Irving Mall") })
            {
                phone.Run("tap " + group);
                Assert.Contains(page, phone.Run("tap " + card));
                phone.Run("back");
                phone.Run("tap " + group);
            }
            phone.Run("tap Roommates");
            // The mail icon opens the contact form. With Roommates closed again and Rentals open,
            // the second mail icon on screen is the one tapped.
            Assert.Contains("== Contact Advertiser", phone.Run("tap contactmail.png"));
            phone.Run("back");
            phone.Run("tap Roommates");
            phone.Run("tap Rentals");
            phone.Run("tap contactmail.png 2");
            phone.Run("type txtcontactname Priya");
            phone.Run("type txtcontactemail priya@example.com");
            phone.Run("type txtcontactphone 2145550190");
            phone.Run("type reasondesc Is it still available?");
            phone.Run("tap Submit");
            Assert.Contains("alert: Contact Advertiser - Your message has been sent to the advertiser. [OK]", phone.AllNotes);

            phone.Run("tap Local Services");
            phone.Run("tap Lone Star Plumbing");
            phone.Run("tap Message");
            phone.Run("type txtname Priya");
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtphone 2145550190");
            phone.Run("type txtmessage Is a visit free?");
            phone.Run("tap Send");
            // The message is checked in the server's seed data. There the business must hold
            // exactly one message, so a duplicate send also fails the test.
            var business = phone.Server.Services.GetRequiredService<Api.Seed>().lsbusinesses.Single(b => b.bizid == "1001");
            Assert.Equal("Is a visit free?", business.messages.Single().message);
        }

        [Fact]
        public void A_removed_favourite_leaves_its_group_and_stays_gone()
        {
            using var phone = OpenFavorites("priya@example.com", "priya123");
            phone.Run("tap Rentals");
            // The trash icon removes a rental: the count drops from 2 to 1 and one card is left.
            // Opening favourites again after back shows that the removal was kept.
            phone.Run("tap Trash.png");
            Assert.Contains("Rentals (tap)\n1 (tap)\nimage uparrow.png (tap)\n2 BHK apartment near Irving Mall (tap)", phone.Screen());
            phone.Run("back");
            phone.Run("tap Favorites");
            Assert.Contains("Rentals (tap)\n1 (tap)", phone.Screen());
        }
    }
}
