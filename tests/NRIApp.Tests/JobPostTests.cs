/*
 * Walks the whole job-ad posting flow in one test. It looks up a city by a typed prefix, runs the
 * field checks that keep the user on the form, and signs in midway. It then picks an extra-city
 * add-on and a recruiter package, and ends with a declined payment after which the ad is still
 * posted without its add-ons.
 */
using Host;
using Xunit;

namespace NRIApp.Tests
{
    public class JobPostTests
    {
        [Fact]
        public void A_job_ad_posts_after_its_checks_while_the_declined_add_ons_stay_unpaid()
        {
            using var phone = Phone.Start();
            phone.Run("tap Post a Job Ad");
            phone.Run("type txtajxcity Da");
            phone.Run("tap Dallas, TX");
            phone.Run("tap Continue");
            // The first check fires on an empty title even though the city is already set.
            Assert.Contains("alert: Post a Job Ad - Please enter the job title. [OK]", phone.AllNotes);
            // The minimum salary is typed above the maximum, so the range check fires on the next
            // Continue and the form stays open.
            foreach (var field in new[] { "adtitle Senior Accountant", "ADdescription Month-end close and audits.", "txtminexp 3", "txtmaxexp 6", "txtminsal 90000", "txtmaxsal 70000" })
                phone.Run("type " + field);
            phone.Run("tap Salary mode");
            phone.Run("tap per year");
            phone.Run("tap Continue");
            Assert.Contains("alert: Post a Job Ad - The minimum salary can't be more than the maximum. [OK]", phone.AllNotes);
            Assert.Contains("== Post a Job Ad", phone.Screen());

            phone.Run("type txtmaxsal 110000");
            phone.Run("tap Continue");
            // Passing the checks leads to sign-in. After it, Continue goes on to the add-on
            // choices.
            phone.Run("type txtemail priya@example.com");
            phone.Run("type txtpassword priya123");
            phone.Run("tap Sign in");
            phone.Run("tap Continue");
            phone.Run("tap Houston, TX");
            phone.Run("tap 15 days - $25");
            // The extra city and its duration price are summed into the cost line before Next.
            Assert.Contains("Extra city: Houston, TX\n", phone.Screen());
            Assert.Contains("Cost: $25", phone.Screen());
            phone.Run("tap Next");
            phone.Run("tap Recruiter: 50 resumes - $75");
            phone.Run("tap Post your Job Ad");
            Assert.Contains("alert: Post a Job Ad - Payment declined. Your card was declined. The order JC1 is not paid. Your ad is posted without the add-ons. [OK]", phone.AllNotes);
            Assert.Contains("== Job posted", phone.Screen());
        }
    }
}
