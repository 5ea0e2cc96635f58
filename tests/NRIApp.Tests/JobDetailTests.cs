/*
 * Exercises the job side of the app, starting from a seeded job ad reached through a signed-in
 * user's Favorites. It covers the ad's description toggle, its skills and its report form. It then
 * covers the company page with reviews, openings and sharing, and the apply flow that leads to a
 * job profile. The last test edits a skill on a seeker profile loaded from the server. Each test
 * gets a fresh phone from OpenAd and disposes it when the test ends.
 */
using Host;
using Xunit;

namespace NRIApp.Tests
{
    public class JobDetailTests
    {
        /// <summary>A seeded job ad, opened from the signed-in user's Favorites.</summary>
        private static Phone OpenAd()
        {
            var phone = FavoritesTests.OpenFavorites("priya@example.com", "priya123");
            // These taps match the visible text of the category and then of the ad, so renaming
            // the seeded data breaks every test here.
            phone.Run("tap Tech Jobs");
            phone.Run("tap Senior .NET Developer");
            return phone;
        }

        [Fact]
        public void A_job_ad_shows_its_description_shortened_and_skills_and_sends_a_report_for_a_ticked_reason()
        {
            using var phone = OpenAd();
            var screen = phone.Screen();
            Assert.Contains("== Senior .NET Developer", screen);
            // The description is cut after a fixed length and ends with '... View more'. The
            // assertion pins the exact cut point, so changing the limit or the seeded text changes
            // this string.
            Assert.Contains("descviewmore: Build and run the payment services of our banking clients. You will design APIs, review code and men... View more", screen);
            Assert.Contains("C#\nASP.NET Core\nSQL Server", screen);
            phone.Run("tap descviewmore");
            Assert.Contains("two days a week at home. View less", phone.Screen());
            phone.Run("tap descvieless");
            Assert.Contains("... View more", phone.Screen());

            // Reporting with no reason ticked only raises an alert. Ticking a reason swaps its
            // image to the checked one, and the second report then succeeds.
            phone.Run("tap Report this ad");
            Assert.Contains("alert: Report - Please choose a reason. [OK]", phone.AllNotes);
            phone.Run("tap Wrong city");
            Assert.Contains("image CheckedGreen.png (tap) | Wrong city", phone.Screen());
            phone.Run("tap Report this ad");
            Assert.Contains("alert: Report - Thank you. The ad has been reported. [OK]", phone.AllNotes);
        }

        [Fact]
        public void The_company_shows_reviews_openings_salaries_and_benefits_opens_an_opening_and_shares_a_review()
        {
            using var phone = OpenAd();
            phone.Run("tap Lone Star Tech");
            var screen = phone.Screen();
            Assert.Contains("== Lone Star Tech", screen);
            foreach (var line in new[] { "Good work-life balance and friendly managers.", "QA Analyst (tap) | 1200 Elm St, Dallas (tap)", "Software Engineer\n$115,000\nper year", "401(k) match" })
                Assert.Contains(line, screen);
            phone.Run("tap Share");
            // The shared text joins the company name, reviewer, rating and review text, and it
            // ends with a trailing space.
            Assert.Contains("shared: Lone Star Tech - Vivek G rated 4.5: Good work-life balance and friendly managers. ", phone.AllNotes);
            phone.Run("tap QA Analyst");
            Assert.Contains("== QA Analyst", phone.Screen());
            Assert.Contains("Freshers can apply", phone.Screen());
        }

        [Fact]
        public void Applying_then_creating_a_profile_opens_the_profile_and_close_returns_to_the_company()
        {
            using var phone = OpenAd();
            phone.Run("tap Lone Star Tech");
            phone.Run("tap Apply for job");
            Assert.Contains("You have successfully applied to this job!", phone.Screen());
            phone.Run("tap Create Job Profile");
            Assert.Contains("== Job Profile", phone.Screen());
            // Back from the profile returns to the applied confirmation. Only its close icon leads
            // on to the company page.
            phone.Run("back");
            Assert.Contains("You have successfully applied to this job!", phone.Screen());
            phone.Run("tap CloseIcon.png");
            Assert.Contains("== Lone Star Tech", phone.Screen());
        }

        [Fact]
        public void The_seeker_profile_comes_from_the_server_and_an_edited_skill_changes_there()
        {
            using var phone = OpenAd();
            phone.Run("tap Lone Star Tech");
            phone.Run("tap Apply for job");
            phone.Run("tap Create Job Profile");
            Assert.Contains("Accounting\n4 years\n8/10", phone.Screen());
            Assert.Contains("KPMG\nAssociate\nFrom Jun 2021", phone.Screen());

            // The trailing 2 picks the second of several edit icons with the same image. The
            // prompt's answer of 7 becomes the years for that skill, and the redrawn line shows
            // the new value.
            phone.Run("tap NoteBlue01.png 2");
            phone.Run("type prompt 7");
            Assert.Contains("Excel\n7 years\n9/10", phone.Screen());
        }
    }
}
