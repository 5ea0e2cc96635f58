/*
 * Tests quote and contact requests, which are confirmed by a code texted to the mobile number
 * given. LastSms reads what the server's Api.Sms service recorded, so a test can type back the
 * real code or a wrong one. One test changes the country and number before the code is sent again;
 * the other sends while offline and then retries.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace NRIApp.Tests
{
    public class LocalServiceLeadTests
    {
        /// <summary>The last text the server's SMS stand-in sent, and the code in it.</summary>
        internal static (string to, string code) LastSms(Phone phone)
        {
            // GetRequiredService throws if Api.Sms is not registered, and Last throws when nothing
            // has been sent yet. The code is the first run of four digits in the text, or an empty
            // string if there is none.
            var sent = phone.Server.Services.GetRequiredService<Api.Sms>().Sent.Last();
            return (sent.to, Regex.Match(sent.text, "[0-9]{4}").Value);
        }

        private static void FillForm(Phone phone)
        {
            phone.Run("type txtname Meena");
            phone.Run("type txtemail meena@example.com");
            phone.Run("type txtphone 9725550123");
        }

        [Fact]
        public void A_quote_is_sent_once_the_code_sent_to_the_mobile_comes_back()
        {
            using var phone = Phone.Start();
            phone.Run("tap Music Teachers");
            phone.Run("select listdata 1");
            // The label is matched as rendered, with its trailing space, and the final 2 picks the
            // second Get Quotes button on the page.
            phone.Run("tap Get Quotes  2");
            Assert.Contains("Tabla Lessons - Raga School of Music", phone.Screen());
            FillForm(phone);
            phone.Run("tap Send");
            Assert.Contains("alert: Get Quotes - Please enter your message. [OK]", phone.AllNotes);
            phone.Run("type txtmessage Weekend slots for my son?");
            phone.Run("tap Send");
            var first = LastSms(phone);
            Assert.Equal("+19725550123", first.to);

            // Types a code that always differs from the one sent, so the check is sure to see a
            // wrong code.
            phone.Run("type CustomEntry " + (first.code == "1111" ? "2222" : "1111"));
            phone.Run("tap Submit");
            Assert.Contains("alert: Verify Mobile Number - Invalid OTP. Please enter the OTP sent to +19725550123. [OK]", phone.AllNotes);
            phone.Run("tap Resend");
            Assert.Equal(2, phone.Server.Services.GetRequiredService<Api.Sms>().Sent.Count(s => s.to == "+19725550123"));

            phone.Run("tap Change your mobile number?");
            // This chooses the second country code. The next code goes to the new full number, as
            // the recipient of the last text confirms.
            phone.Run("pick CustomPicker 2");
            phone.Run("type CustomEntry 9848012345");
            phone.Run("tap Submit");
            var moved = LastSms(phone);
            Assert.Equal("+919848012345", moved.to);
            phone.Run("type CustomEntry " + moved.code);
            phone.Run("tap Submit");
            Assert.Contains("alert: Verify Mobile Number - Thank you! Your enquiry has been sent to the business. [OK]", phone.AllNotes);
            Assert.Contains("== Raga School of Music", phone.Screen());
        }

        [Fact]
        public void A_response_asked_from_a_listing_row_shows_no_internet_until_the_network_returns()
        {
            using var phone = Phone.Start();
            phone.Run("tap Plumbers");
            phone.Run("tap Contact");
            FillForm(phone);
            phone.Run("type txtmessage Can you fix a water heater?");
            phone.Network(false);
            phone.Run("tap Send");
            // Sending offline shows the no-network panel. Retry, with the network back, sends the
            // code, and success returns to the listing rather than to a detail page.
            Assert.Contains("There seems to be a problem with your network connection.", phone.Screen());

            phone.Network(true);
            phone.Run("tap Retry");
            phone.Run("type CustomEntry " + LastSms(phone).code);
            phone.Run("tap Submit");
            Assert.Contains("alert: Verify Mobile Number - Thank you! Your enquiry has been sent to the business. [OK]", phone.AllNotes);
            Assert.Contains("== Plumbers in Dallas, TX", phone.Screen());
        }
    }
}
