/*
 * Tests the Local Jobs resume list and a single resume's profile. The list loads one page of rows
 * at a time as it is scrolled, and it narrows by industry, by experience and by a search prompt,
 * with a count of active filters. It also recovers from a lost network through Retry. The profile
 * shows skills, ratings and work history and lists similar resumes. It offers a call and a quick
 * message that is checked before sending. Rows comes from LocalServiceTests through the static
 * using.
 */
using Host;
using Xunit;
using static NRIApp.Tests.LocalServiceTests;

namespace NRIApp.Tests
{
    public class LocalJobsTests
    {
        [Fact]
        public void Resumes_come_a_page_at_a_time_and_narrow_by_search_and_counted_filters()
        {
            using var phone = Phone.Start();
            phone.Run("tap Local Jobs");
            Assert.Equal(3, Rows(phone).Length);
            Assert.Contains("Senior .NET Developer | Anand Krishnan | 8 years | Dallas, TX", Rows(phone)[0]);
            // The third row has no View Profile button, so the button does not appear on every
            // row.
            Assert.DoesNotContain("[View Profile]", Rows(phone)[2]);
            phone.Run("scroll JobsresumeListview");
            // Scrolling adds one row from the next page, and a resume further down still stays
            // unloaded.
            Assert.Equal(4, Rows(phone).Length);
            Assert.DoesNotContain(Rows(phone), r => r.Contains("Karan Shah"));

            phone.Run("tap Download CV");
            Assert.Contains("opened: https://media.app.example/resumes/anand.pdf", phone.AllNotes);

            phone.Run("tap Filter");
            phone.Run("tap Industry: IT");
            phone.Run("tap Filter");
            phone.Run("tap Experience: 0-2 years");
            // Two chosen filters give a count of 2. The search prompt used later does not count as
            // a filter, so the count reads 0 after Clear filters.
            Assert.Contains("filtrcnt: 2", phone.Screen());
            Assert.Single(Rows(phone), r => r.StartsWith("QA Engineer | Divya Nair"));
            phone.Run("tap Filter");
            phone.Run("tap Clear filters");
            phone.Run("tap search24.png");
            phone.Run("type prompt python");
            Assert.Contains("filtrcnt: 0", phone.Screen());
            Assert.Single(Rows(phone), r => r.StartsWith("Data Analyst | Sneha Reddy"));

            // With the network off, clearing filters triggers a reload that shows the
            // no-connection panel. Retry, once the network is back, reloads under the search still
            // in force, which leaves one row.
            phone.Network(false);
            phone.Run("tap Filter");
            phone.Run("tap Clear filters");
            Assert.Contains("There seems to be a problem with you Network Connection", phone.Screen());
            phone.Network(true);
            phone.Run("tap Retry");
            Assert.Single(Rows(phone));
        }

        [Fact]
        public void A_resume_shows_its_ratings_and_timeline_calls_messages_and_lists_all_similar()
        {
            using var phone = Phone.Start();
            phone.Run("tap Local Jobs");
            phone.Run("tap View Profile");

            var screen = phone.Screen();
            Assert.Contains("== Anand Krishnan", screen);
            Assert.Contains("C#\n8 years\n", screen);
            Assert.Contains("9/10", screen);
            // Counts the filled star images by splitting on their text: n occurrences give n + 1
            // pieces.
            Assert.Equal(9 + 7, screen.Split("image StarFilled.png").Length - 1);
            Assert.Contains("2019\nInfosys\nTech Lead\nLed a team of six on banking apps.\n2016\nTCS", screen);
            Assert.Contains("Remote\nH1B", screen);
            Assert.Contains("Similar resumes\nSneha Reddy\n[View all]", screen);

            phone.Run("tap View all");
            Assert.Contains("Similar resumes\nSneha Reddy\nDivya Nair\n[View all]", phone.Screen());
            phone.Run("back");
            phone.Run("tap View Profile");
            phone.Run("tap Call");
            // Single also proves that the call opened only one tel: link.
            Assert.Equal("opened: tel:+12145550301", Assert.Single(phone.AllNotes, n => n.StartsWith("opened: tel:")));

            phone.Run("tap Send Message");
            phone.Run("tap Send");
            Assert.Contains("alert: Quick message - Please enter your message. [OK]", phone.AllNotes);
            // An empty message is refused with an alert. Once text is typed, Send succeeds and the
            // profile stays on screen.
            phone.Run("type txtmessage Are you open to relocation?");
            phone.Run("tap Send");
            Assert.Contains("alert: Quick message - Your message has been sent. [OK]", phone.AllNotes);
            Assert.Contains("== Anand Krishnan", phone.Screen());
        }
    }
}
