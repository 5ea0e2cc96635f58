/*
 * Posts a rental ad through the multi-step form and checks that it joins the listing only after
 * the mobile number is verified. Each page is first submitted incomplete so its validation alert
 * is checked before the missing fields are typed. Rows comes in through the static import of
 * LocalServiceTests, and LastSms gives the recipient and code of the latest text message.
 */
using Host;
using Xunit;
using static NRIApp.Tests.LocalServiceTests;

namespace NRIApp.Tests
{
    public class RentalsPostTests
    {
        [Fact]
        public void A_posted_rental_joins_the_listing_once_the_code_sent_to_its_mobile_comes_back()
        {
            using var phone = Phone.Start();
            phone.Run("tap Post a Rentals ad");
            phone.Run("select categorylist 2");
            phone.Run("select offerwanted 1");
            phone.Run("tap Next");
            Assert.Contains("== House - Offering", phone.Screen());

            phone.Run("type txtstreet 2200 Preston Rd, Plano");
            phone.Run("tap Next");
            Assert.Contains("alert: House - Offering - Please enter the rent. [OK]", phone.AllNotes);
            // The ten-digit contact phone typed here comes back in the message's recipient with a
            // +1 prefix.
            foreach (var field in new[] { "txtrent 1800", "txtrooms 3", "txtbaths 2", "txtsqft 1700", "txtcontactname Sunil", "txtcontactemail sunil@example.com", "txtcontactphone 9725550177" })
                phone.Run("type " + field);
            phone.Run("tap Next");
            phone.Run("type ADdescription Walk to parks, two car garage.");
            phone.Run("tap Continue Posting");
            Assert.Contains("alert: Ad Description - Please enter the ad title. [OK]", phone.AllNotes);
            Assert.Contains("== Ad Description", phone.Screen());
            phone.Run("type adtitle Sunny 3 bedroom house near Legacy");
            phone.Run("tap Continue Posting");

            var sms = LocalServiceLeadTests.LastSms(phone);
            Assert.Equal("+19725550177", sms.to);
            // This picks whichever of the two codes differs from the one sent, so the first submit
            // fails whatever code was generated.
            phone.Run("type txtpostotp " + (sms.code == "1111" ? "2222" : "1111"));
            phone.Run("tap Submit");
            Assert.Contains("alert: Verify Mobile Number - Invalid OTP. Please enter the OTP sent to +19725550177. [OK]", phone.AllNotes);
            phone.Run("type txtpostotp " + sms.code);
            phone.Run("tap Submit");
            Assert.Contains("alert: Post Ad - Your ad has been posted. [OK]", phone.AllNotes);

            phone.Run("tap Rentals");
            // The five seeded rentals plus the new one make six, and the new ad is the first row.
            Assert.Contains("6 rentals available", phone.Screen());
            Assert.Contains("Sunny 3 bedroom house near Legacy | 2200 Preston Rd, Plano | Ad Type | Offering | Property | House | Sqft | 1700 | Today | 3 Rooms | Sunil | 2 Baths",
                Rows(phone)[0]);
            Assert.Contains("$1,800 | /month", Rows(phone)[0]);
        }
    }
}
