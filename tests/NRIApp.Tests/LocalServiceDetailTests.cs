/*
 * Covers the business detail page reached from the Music Teachers listing. It checks the page's
 * info, hours, classes, media and reviews, along with the open and share actions. A claim form is
 * checked before sending and is refused for a business already claimed, and a merchant message
 * needs every field. Photo, video and audio uploads first ask for sign-in. Helpers open the
 * detail, sign in, and write sized temporary files for the file chooser.
 */
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace NRIApp.Tests
{
    public class LocalServiceDetailTests
    {
        /// <summary>Home, the Music Teachers listing, then the detail of its one business.</summary>
        private static Phone OpenRagaSchool()
        {
            var phone = Phone.Start();
            phone.Run("tap Music Teachers");
            phone.Run("select listdata 1");
            return phone;
        }

        /// <summary>
        /// Writes a file of the given size in the temp folder by setting its length, without
        /// writing any content. File.Create replaces a file with the same name, and the name prefix
        /// is what the screen later shows as the file name.
        /// </summary>
        private static string TempFile(string name, long bytes)
        {
            var path = Path.Combine(Path.GetTempPath(), "nriapp-test-" + name);
            using (var file = File.Create(path))
                file.SetLength(bytes);
            return path;
        }

        private static void SignIn(Phone phone, string email, string password)
        {
            phone.Run("type txtemail " + email);
            phone.Run("type txtpassword " + password);
            phone.Run("tap Sign in");
        }

        [Fact]
        public void A_business_shows_its_info_hours_classes_media_and_reviews_and_opens_and_shares_them()
        {
            using var phone = OpenRagaSchool();
            phone.Run("back");
            phone.Run("select listdata 1");

            var screen = phone.Screen();
            Assert.Contains("== Raga School of Music", screen);
            foreach (var line in new[] { "Open 10:00 AM - 8:00 PM", "Carnatic Vocal Lessons | $40 | [Get Quotes ]", "Free Trial Class | [Get Quotes ]",
                "Carnatic Vocal for Beginners", "3 seats left", "Tabla Basics", "image https://media.app.example/1010/studio.jpg (tap)",
                "image https://media.app.example/1010/tabla-thumb.jpg (tap)", "Divya M", "Patient teachers, flexible timings." })
                Assert.Contains(line, screen);
            Assert.Equal(2, screen.Split('\n').Count(l => l.StartsWith("image play.png")));

            phone.Run("tap https://media.app.example/1010/studio.jpg");
            // The trailing 2 taps the second video. Equal checks that the notes hold exactly the
            // three actions, in the order they were done.
            phone.Run("tap play.png 2");
            phone.Run("tap Share");
            Assert.Equal(new[] { "opened: https://media.app.example/1010/studio.jpg", "opened: https://media.app.example/1010/tabla.mp4",
                "shared: Raga School of Music - Raga School of Music - 4.8 (5 reviews) https://app.example/localservice/1010" }, phone.AllNotes);
        }

        [Fact]
        public void A_claim_is_checked_and_sent_once_and_a_claimed_business_shows_no_form()
        {
            using var phone = OpenRagaSchool();

            phone.Run("tap Claim this business");
            phone.Run("type txtname Lakshmi Iyer");
            // This email is refused as invalid. The corrected email and a phone number then send
            // the claim.
            phone.Run("type txtemail lakshmi@example");
            phone.Run("tap Submit claim");
            Assert.Contains("alert: Claim Raga School of Music - Please enter a valid email. [OK]", phone.AllNotes);
            phone.Run("type txtemail lakshmi@example.com");
            phone.Run("type txtphone 469-555-0110");
            phone.Run("tap Submit claim");
            Assert.Contains("alert: Claim Raga School of Music - Your claim has been received. [OK]", phone.AllNotes);
            Assert.Contains("== Raga School of Music", phone.Screen());

            // Reopening the detail reloads the business, which now counts as claimed. The claim
            // button then only raises an alert and the page stays put.
            phone.Run("back");
            phone.Run("select listdata 1");
            phone.Run("tap Claim this business");
            Assert.Contains("alert: Alert - Already buss claimed [ok]", phone.AllNotes);
            Assert.Contains("== Raga School of Music", phone.Screen());
        }

        [Fact]
        public void A_message_to_the_merchant_needs_every_field_and_is_sent_from_the_popup()
        {
            using var phone = OpenRagaSchool();

            phone.Run("tap Message");
            phone.Run("type txtname Ravi");
            phone.Run("type txtemail ravi@example.com");
            phone.Run("type txtphone 2145550123");
            // Name, email and phone alone are not enough: the missing message is reported.
            phone.Run("tap Send");
            Assert.Contains("alert: Message the merchant - Please enter your message. [OK]", phone.AllNotes);
            phone.Run("type txtmessage Do you teach on weekends?");
            phone.Run("tap Send");
            Assert.Contains("alert: Message the merchant - Your message has been sent to the merchant. [OK]", phone.AllNotes);
            Assert.Contains("== Raga School of Music", phone.Screen());
        }

        [Fact]
        public void Uploads_wait_for_sign_in_then_appear_on_the_detail_within_the_video_rules()
        {
            using var phone = OpenRagaSchool();
            phone.Run("tap Add Photo");
            Assert.Contains("== Sign in", phone.Screen());
            // A wrong password keeps the sign-in page open with an alert. After the right one, Add
            // Photo is tapped again to reach the chooser.
            SignIn(phone, "priya@example.com", "wrong");
            Assert.Contains("alert: Sign in - Invalid email or password. [OK]", phone.AllNotes);
            SignIn(phone, "priya@example.com", "priya123");

            phone.Run("tap Add Photo");
            phone.Run("choose " + TempFile("shop.jpg", 2000));
            Assert.Contains("filename: nriapp-test-shop.jpg", phone.Screen());
            phone.Run("tap Upload");
            // The uploaded photo is served from the test server on the loopback address, with any
            // port and a numeric media id.
            Assert.Matches("image http://127.0.0.1:[0-9]+/localservice/media/[0-9]+ \\(tap\\)", phone.Screen());

            phone.Run("tap + Add Video");
            // A file of 31 MiB is over the 30MB video limit, so it is refused with an alert.
            phone.Run("choose " + TempFile("big.mp4", 31 * 1048576));
            Assert.Contains(phone.AllNotes, n => n.StartsWith("alert: Alert! - Your slected Video is above 30MB"));
            phone.Run("tap + Add Video");
            phone.Run("choose " + TempFile("clip.mp4", 5000));
            phone.Run("tap Upload");
            // The new clip joins the two seeded videos, making three. A fourth is refused by the
            // three-item cap, and the detail stays on screen.
            Assert.Equal(3, phone.Screen().Split('\n').Count(l => l.StartsWith("image play.png")));
            phone.Run("tap + Add Video");
            phone.Run("choose " + TempFile("more.mp4", 5000));
            Assert.Contains("alert: Alert! - Maximum of 3 documents only allowed [OK]", phone.AllNotes);
            Assert.Contains("== Raga School of Music", phone.Screen());

            phone.Run("tap + Add Audio");
            // Audio goes through its own chooser step, and the uploaded file name then appears as
            // a line of its own on the detail.
            phone.Run("tap Choose audio file");
            phone.Run("choose " + TempFile("song.mp3", 3000));
            phone.Run("tap Upload");
            Assert.Contains("\nnriapp-test-song.mp3\n", phone.Screen());
        }

        [Fact]
        public void A_signed_in_user_who_registers_later_is_sent_to_finish_the_registration()
        {
            using var phone = OpenRagaSchool();
            phone.Run("tap + Add Audio");
            // This account signs in but has not finished registering. The next upload attempt
            // therefore opens Registration, showing the number to confirm, instead of the chooser.
            SignIn(phone, "arjun@example.com", "arjun123");

            phone.Run("tap + Add Audio");
            Assert.Contains("== Registration", phone.Screen());
            Assert.Contains("Please complete your registration (+14695550191) to continue.", phone.Screen());
        }
    }
}
