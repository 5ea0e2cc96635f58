/*
 * Exercises the Rentals list and an ad's contact form through the Phone host. The list loads in
 * pages, sorts and filters on the phone, and falls back to a no-internet panel when the network is
 * off. Rows, statically imported from LocalServiceTests, returns the visible list rows as text.
 * Each test starts a fresh phone, so the response counted in the last test does not carry over
 * into the others.
 */
using System.Linq;
using Host;
using Xunit;
using static NRIApp.Tests.LocalServiceTests;

namespace NRIApp.Tests
{
    public class RentalsTests
    {
        [Fact]
        public void Rentals_lists_the_ads_of_the_users_city_a_page_at_a_time()
        {
            using var phone = Phone.Start();

            phone.Run("tap Rentals");
            // The count line reports all five rentals while the first page shows only three;
            // scrolling loads the other two. An ad on Hillcroft never appears, because only the
            // user's city is listed.
            Assert.Contains("Availablelistcount: 5 rentals available", phone.Screen());
            Assert.Equal(3, Rows(phone).Length);
            phone.Run("scroll Rental");
            var rows = Rows(phone);
            Assert.Equal(5, rows.Length);
            Assert.DoesNotContain(rows, r => r.Contains("Hillcroft"));
        }

        [Fact]
        public void The_list_sorts_by_rent_filters_by_property_and_says_when_nothing_matches()
        {
            using var phone = Phone.Start();
            phone.Run("tap Rentals");

            phone.Run("tap Sort by");
            phone.Run("tap Rent: Low to High");
            // With rent ascending, the cheapest ad, at $1,050, is first. The House filter then
            // cuts the count to two, and each remaining row names House.
            Assert.Contains("$1,050", Rows(phone)[0]);
            phone.Run("tap Filter");
            phone.Run("tap House");
            Assert.Contains("Availablelistcount: 2 rentals available", phone.Screen());
            Assert.All(Rows(phone), r => Assert.Contains("House", r));

            // The search icon opens a prompt; a term that matches nothing empties the list and
            // shows the no-data message.
            phone.Run("tap search24.png");
            phone.Run("type prompt penthouse");
            Assert.Empty(Rows(phone));
            Assert.Contains("No data found with current filters", phone.Screen());
        }

        [Fact]
        public void Offline_the_list_shows_the_no_internet_panel_until_a_retry_finds_the_network()
        {
            using var phone = Phone.Start();
            // With the network off before the list opens, only the network panel shows and not the
            // no-data message; after the network returns, Retry loads the first page of three.
            phone.Network(false);
            phone.Run("tap Rentals");
            Assert.Contains("There seems to be a problem with you Network Connection", phone.Screen());
            Assert.DoesNotContain("No data found", phone.Screen());

            phone.Network(true);
            phone.Run("tap Retry");
            Assert.Equal(3, Rows(phone).Length);
        }

        [Fact]
        public void An_ad_shows_its_details_amenities_and_utilities()
        {
            using var phone = Phone.Start();
            phone.Run("tap Rentals");

            // Run returns the resulting screen, here the detail of the second row.
            var screen = phone.Run("select Rental 2");
            Assert.Contains("== Spacious 3 bedroom house in Plano", screen);
            foreach (var line in new[] { "$2,400", "Property: House", "3 Rooms", "2 Baths", "Backyard", "Washer Dryer", "Gas", "0 responses" })
                Assert.Contains(line, screen);
        }

        [Fact]
        public void The_contact_form_refuses_bad_fields_and_the_server_keeps_a_valid_response()
        {
            using var phone = Phone.Start();
            phone.Run("tap Rentals");
            // The form stays open on each failure, and the fields are checked in order: name, then
            // email, then phone.
            phone.Run("tap Respond 2");

            phone.Run("tap Submit");
            Assert.Contains("alert: Contact Advertiser - Please enter your name. [OK]", phone.AllNotes);
            phone.Run("type txtcontactname Priya");
            phone.Run("type txtcontactemail priya@example");
            phone.Run("tap Submit");
            Assert.Contains("alert: Contact Advertiser - Please enter a valid email. [OK]", phone.AllNotes);
            phone.Run("type txtcontactemail priya@example.com");
            phone.Run("type txtcontactphone 97a2-555");
            phone.Run("tap Submit");
            Assert.Contains("alert: Contact Advertiser - Please enter a 10 digit phone number. [OK]", phone.AllNotes);
            Assert.Contains("==  Contact Advertiser", phone.Screen());

            // Digits only, at most ten of them.
            phone.Run("type txtcontactphone 97a2-555-01234");
            // Traced: 97a2-555-01234 loses the letter and dashes to give 97255501234, eleven
            // digits, and the first ten, 9725550123, are kept.
            Assert.Contains("txtcontactphone: entry '9725550123'", phone.Screen());
            // A later move-in date can be taken back; none before today can be chosen.
            phone.Run("type DatePicker 2027-02-01");
            phone.Run("type DatePicker 2027-01-10");
            Assert.Contains("DatePicker: 2027-01-10", phone.Screen());
            phone.Run("type DatePicker 2020-01-01");
            // The expected value is built from DateTime.Today, so the check holds on any run date.
            Assert.Contains("DatePicker: " + System.DateTime.Today.ToString("yyyy-MM-dd"), phone.Screen());
            phone.Run("tap checkbximg");
            Assert.Contains("checkbximg: image CheckBoxChecked.png", phone.Screen());
            // The terms link opens outside the app and is recorded in the notes.
            phone.Run("tap T & C Apply");
            Assert.Contains("opened: https://us.rentalportal.example/terms", phone.AllNotes);

            phone.Run("type reasondesc Is it still available?");
            phone.Run("tap Submit");
            Assert.Contains("alert: Contact Advertiser - Your message has been sent to the advertiser. [OK]", phone.AllNotes);
            Assert.Contains("== Rentals", phone.Screen());
            // A sent response returns the user to the Rentals list, and the ad's count goes from 0
            // responses to 1.
            Assert.Contains("1 response", phone.Run("select Rental 2"));
        }
    }
}
