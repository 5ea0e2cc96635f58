namespace Api
{
    public class Resume
    {
        public string resumeid { get; set; }
        public string role { get; set; }
        public string name { get; set; }
        public string photo { get; set; }
        public string cityurl { get; set; }
        public int experience { get; set; }
        public string education { get; set; }
        public string industry { get; set; }
        public List<string> tags { get; set; } = new List<string>();
        /// <summary>Skills with their years and a rating out of 10.</summary>
        public List<ResumeSkill> skills { get; set; } = new List<ResumeSkill>();
        public List<ResumeJob> jobs { get; set; } = new List<ResumeJob>();
        public string phone { get; set; }
        public string cv { get; set; }
        public bool publicprofile { get; set; }
        /// <summary>Quick messages sent to the candidate, kept in memory.</summary>
        public List<string> messages { get; } = new List<string>();
    }

    public class ResumeSkill
    {
        public string skill { get; set; }
        public int years { get; set; }
        public int rating { get; set; }
    }

    public class ResumeJob
    {
        public int from { get; set; }
        public string company { get; set; }
        public string designation { get; set; }
        public string description { get; set; }
    }

    /// <summary>A job ad as the app posts it and the job detail shows it.</summary>
    public class JobAd
    {
        public string adid { get; set; }
        public string userid { get; set; }
        public string company { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string cityurl { get; set; }
        public bool fresher { get; set; }
        public int minexp { get; set; }
        public int maxexp { get; set; }
        public int minsal { get; set; }
        public int maxsal { get; set; }
        public string salmode { get; set; }
        public bool negotiable { get; set; }
        public string employmenttype { get; set; }
        public List<string> skills { get; set; } = new List<string>();
        public DateTime postedon { get; set; }
        public string companyid { get; set; }
        /// <summary>Reports and applications, kept in memory.</summary>
        public List<string> reports { get; } = new List<string>();
        public List<string> applicants { get; } = new List<string>();
    }

    /// <summary>A company with its reviews, salaries by role and benefits; its openings are its job ads.</summary>
    public class Company
    {
        public string companyid { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public List<CompanyReview> reviews { get; set; } = new List<CompanyReview>();
        public List<CompanySalary> salaries { get; set; } = new List<CompanySalary>();
        public List<string> benefits { get; set; } = new List<string>();
    }

    public class CompanyReview
    {
        public string contributor { get; set; }
        public string photo { get; set; }
        public DateTime postedon { get; set; }
        public double rating { get; set; }
        public string text { get; set; }
    }

    public class CompanySalary
    {
        public string role { get; set; }
        public int salary { get; set; }
        public string mode { get; set; }
    }

    /// <summary>A job seeker's profile: skills with years and rating, and work experience.</summary>
    public class SeekerProfile
    {
        public List<SeekerSkill> skills { get; set; } = new List<SeekerSkill>();
        public List<SeekerJob> experiences { get; set; } = new List<SeekerJob>();
    }

    public class SeekerSkill
    {
        public string skillid { get; set; }
        public string skill { get; set; }
        public int years { get; set; }
        public int rating { get; set; }
    }

    public class SeekerJob
    {
        public string expid { get; set; }
        public string company { get; set; }
        public string designation { get; set; }
        public DateTime from { get; set; }
    }

    /// <summary>What the app sends about a job ad or a profile: a report's reason, an applicant, a changed skill or job.</summary>
    public class JobNote
    {
        public string reason { get; set; }
        public string userid { get; set; }
        public int years { get; set; }
        public string designation { get; set; }
    }

    public class DayCost
    {
        public int days { get; set; }
        public decimal cost { get; set; }
    }

    public class ResumePackage
    {
        public string packageid { get; set; }
        public string name { get; set; }
        public int resumes { get; set; }
        public decimal price { get; set; }
    }

    /// <summary>The paid add-ons of a job ad in the cart: an extra city for some days, a resume package.</summary>
    public class JobCart
    {
        public string userid { get; set; }
        public string cityurl { get; set; }
        public int days { get; set; }
        public string packageid { get; set; }
        /// <summary>A daycare ad's order instead, with its coupon.</summary>
        public DaycareAdPost daycare { get; set; }
        public string couponcode { get; set; }
    }

    public class QuickMessage
    {
        public string message { get; set; }
        public string email { get; set; }
    }

    /// <summary>
    /// Local Jobs: the resumes of a city (searched, filtered, saved by a user), one resume in
    /// full, similar resumes, quick messages; posting a job ad, and the cart of its paid add-ons.
    /// </summary>
    public static class LocalJobs
    {
        const int PageSize = 3;
        static int _lastCart;
        static readonly System.Globalization.CultureInfo Us = System.Globalization.CultureInfo.GetCultureInfo("en-US");

        public static void MapLocalJobs(this WebApplication app, Seed seed)
        {
            app.MapGet("/jobs/industries", () => seed.resumes.Select(r => r.industry).Distinct().OrderBy(i => i));

            app.MapGet("/jobs/resumes", (string cityurl, int? page, string keyword, string industry, int? minexp, int? maxexp, string saveduser) =>
            {
                var saved = saveduser == null ? null : seed.users.FirstOrDefault(u => u.userid == saveduser)?.savedresumes ?? new List<string>();
                var found = seed.resumes.Where(r => r.cityurl == cityurl)
                    .Where(r => string.IsNullOrWhiteSpace(keyword) || new[] { r.role, r.name, r.industry }.Concat(r.skills.Select(s => s.skill)).Any(t => t.Contains(keyword.Trim(), StringComparison.OrdinalIgnoreCase)))
                    .Where(r => string.IsNullOrEmpty(industry) || r.industry == industry)
                    .Where(r => r.experience >= (minexp ?? 0) && r.experience <= (maxexp ?? int.MaxValue))
                    .Where(r => saved == null || saved.Contains(r.resumeid)).ToList();
                int number = Math.Max(page ?? 1, 1);
                return new { total = found.Count, resumes = found.Skip((number - 1) * PageSize).Take(PageSize).Select(r => Card(seed, r)) };
            });

            app.MapGet("/jobs/resumes/{resumeid}", (string resumeid) =>
            {
                var r = seed.resumes.FirstOrDefault(x => x.resumeid == resumeid);
                if (r == null)
                    return Results.NotFound();
                return Results.Ok(new
                {
                    r.resumeid,
                    Rolename = r.role,
                    Name = r.name,
                    Photo = r.photo,
                    r.phone,
                    Experience = Years(r.experience),
                    tags = r.tags,
                    skills = r.skills.Select(s => s.skill),
                    fullskills = r.skills.Select(s => s.skill + " (" + Years(s.years) + ")"),
                    skillratings = r.skills.Select(s => new
                    {
                        skills = s.skill,
                        yearsofexperience = Years(s.years),
                        rating = s.rating + "/10",
                        rating1 = Star(s, 1), rating2 = Star(s, 2), rating3 = Star(s, 3), rating4 = Star(s, 4), rating5 = Star(s, 5),
                        rating6 = Star(s, 6), rating7 = Star(s, 7), rating8 = Star(s, 8), rating9 = Star(s, 9), rating10 = Star(s, 10),
                        empskillsvisble = true,
                        yoevisible = s.years > 0
                    }),
                    experiences = r.jobs.OrderByDescending(j => j.from).Select(j => new { fromyeartext = j.from.ToString(), jobcompany = j.company, j.designation, j.description }),
                    likes = Similar(seed, r).Take(1).Select(x => Card(seed, x))
                });
            });

            // Every resume of the same industry in the city: the similar ("like") resumes.
            app.MapGet("/jobs/resumes/{resumeid}/likes", (string resumeid) =>
            {
                var r = seed.resumes.FirstOrDefault(x => x.resumeid == resumeid);
                return r == null ? Results.NotFound() : Results.Ok(Similar(seed, r).Select(x => Card(seed, x)));
            });

            app.MapGet("/jobs/cities", (string keyword) =>
                seed.cities.Where(c => string.IsNullOrWhiteSpace(keyword) || c.city.StartsWith(keyword.Trim(), StringComparison.OrdinalIgnoreCase))
                    .Select(c => new { c.cityurl, fullcity = c.city + ", " + c.statecode }));

            app.MapGet("/jobs/salarymodes", () => seed.salarymodes);
            app.MapGet("/jobs/daycosts", () => seed.daycosts);
            app.MapGet("/jobs/resumepackages", () => seed.resumepackages);

            app.MapPost("/jobs/ads", (JobAd ad) =>
            {
                if (!seed.users.Any(u => u.userid == ad.userid) || !seed.cities.Any(c => c.cityurl == ad.cityurl))
                    return Results.NotFound();
                if (string.IsNullOrWhiteSpace(ad.title) || string.IsNullOrWhiteSpace(ad.description) || ad.minsal <= 0 || ad.minsal > ad.maxsal
                    || (!ad.fresher && ad.minexp > ad.maxexp) || !seed.salarymodes.Contains(ad.salmode))
                    return Results.BadRequest("title, description, a salary range and mode, and an experience range are needed");
                lock (seed.jobads)
                {
                    ad.adid = (7100 + seed.jobads.Count + 1).ToString();
                    ad.postedon = DateTime.Now;
                    // The ad is the poster's company's, where the poster has one.
                    var user = seed.users.First(u => u.userid == ad.userid);
                    ad.companyid ??= user.companyid;
                    ad.company ??= seed.companies.FirstOrDefault(c => c.companyid == ad.companyid)?.name ?? user.name;
                    seed.jobads.Add(ad);
                }
                app.Logger.LogInformation("Job ad {adid} posted by user {userid}", ad.adid, ad.userid);
                return Results.Ok(new { ad.adid });
            });

            // The add-ons go to the cart, whose payment the stand-in declines.
            app.MapPost("/jobs/cart", (JobCart cart) =>
            {
                if (cart.daycare != null)
                    return DayCare.Order(app, seed, cart);
                decimal total = 0;
                if (cart.cityurl != null)
                {
                    var cost = seed.daycosts.FirstOrDefault(d => d.days == cart.days);
                    if (cost == null || !seed.cities.Any(c => c.cityurl == cart.cityurl))
                        return Results.BadRequest("an extra city needs a listed number of days");
                    total += cost.cost;
                }
                if (cart.packageid != null)
                {
                    var package = seed.resumepackages.FirstOrDefault(p => p.packageid == cart.packageid);
                    if (package == null)
                        return Results.BadRequest("unknown package");
                    total += package.price;
                }
                if (total == 0)
                    return Results.BadRequest("the cart is empty");
                var orderid = "JC" + Interlocked.Increment(ref _lastCart);
                var payment = Payments.Charge(app, orderid, total);
                return Results.Ok(new { orderid, payment.paid, payment.message });
            });

            app.MapGet("/jobs/reportreasons", () => seed.jobreportreasons.Select(r => new { reportlist = r }));

            app.MapGet("/jobs/ads/{adid}", (string adid) =>
            {
                var ad = seed.jobads.FirstOrDefault(a => a.adid == adid);
                if (ad == null)
                    return Results.NotFound();
                var city = seed.cities.First(c => c.cityurl == ad.cityurl);
                return Results.Ok(new
                {
                    ad.adid,
                    ad.title,
                    ad.company,
                    ad.companyid,
                    city = city.city + ", " + city.statecode,
                    salary = ad.minsal.ToString("C0", Us) + " - " + ad.maxsal.ToString("C0", Us) + " " + ad.salmode,
                    experience = ad.fresher ? "Freshers can apply" : ad.minexp + " - " + ad.maxexp + " years",
                    ad.employmenttype,
                    ad.description,
                    skills = ad.skills.Select(s => new { skills = s })
                });
            });

            app.MapPost("/jobs/ads/{adid}/reports", (string adid, JobNote report) =>
            {
                var ad = seed.jobads.FirstOrDefault(a => a.adid == adid);
                if (ad == null)
                    return Results.NotFound();
                if (!seed.jobreportreasons.Contains(report.reason))
                    return Results.BadRequest("a listed reason is needed");
                lock (ad.reports) ad.reports.Add(report.reason);
                app.Logger.LogInformation("Job ad {adid} reported: {reason}", adid, report.reason);
                return Results.Ok(new { count = ad.reports.Count });
            });

            app.MapPost("/jobs/ads/{adid}/applications", (string adid, JobNote application) =>
            {
                var ad = seed.jobads.FirstOrDefault(a => a.adid == adid);
                if (ad == null)
                    return Results.NotFound();
                lock (ad.applicants) ad.applicants.Add(application.userid ?? "guest");
                app.Logger.LogInformation("Job ad {adid}: application from {userid}", adid, application.userid ?? "a guest");
                return Results.Ok(new { count = ad.applicants.Count });
            });

            app.MapGet("/jobs/companies/{companyid}", (string companyid) =>
            {
                var c = seed.companies.FirstOrDefault(x => x.companyid == companyid);
                if (c == null)
                    return Results.NotFound();
                return Results.Ok(new
                {
                    c.companyid,
                    c.name,
                    reviews = c.reviews.Select(r => new
                    {
                        imgvisible = r.photo != null,
                        photourl = r.photo,
                        imgnovisible = r.photo == null,
                        imgtext = r.contributor.Substring(0, 1),
                        r.contributor,
                        postedago = Ago(r.postedon),
                        rating = r.rating.ToString("0.0"),
                        description = r.text
                    }),
                    openings = seed.jobads.Where(a => a.companyid == c.companyid).Select(a => new
                    {
                        a.adid,
                        jobopeningvisible = true,
                        jobrole = a.title,
                        c.address,
                        experience = a.fresher ? "Freshers" : a.minexp + " - " + a.maxexp + " years",
                        salary = a.minsal.ToString("C0", Us) + " - " + a.maxsal.ToString("C0", Us),
                        salarymode = a.salmode
                    }),
                    salaries = c.salaries.Select(s => new { jobrole = s.role, salary = s.salary.ToString("C0", Us), salarymode = s.mode }),
                    benefits = c.benefits.Select(b => new { benefits = b })
                });
            });

            app.MapGet("/jobs/seekers/{userid}", (string userid) =>
            {
                var user = seed.users.FirstOrDefault(u => u.userid == userid);
                return user == null ? Results.NotFound() : Results.Ok(Profile(user.seekerprofile));
            });

            app.MapPut("/jobs/seekers/{userid}/skills/{skillid}", (string userid, string skillid, JobNote change) =>
            {
                var skill = seed.users.FirstOrDefault(u => u.userid == userid)?.seekerprofile.skills.FirstOrDefault(s => s.skillid == skillid);
                if (skill == null)
                    return Results.NotFound();
                skill.years = change.years;
                return Results.Ok();
            });

            app.MapPut("/jobs/seekers/{userid}/experiences/{expid}", (string userid, string expid, JobNote change) =>
            {
                var job = seed.users.FirstOrDefault(u => u.userid == userid)?.seekerprofile.experiences.FirstOrDefault(e => e.expid == expid);
                if (job == null)
                    return Results.NotFound();
                if (string.IsNullOrWhiteSpace(change.designation))
                    return Results.BadRequest("a designation is needed");
                job.designation = change.designation.Trim();
                return Results.Ok();
            });

            app.MapPost("/jobs/resumes/{resumeid}/messages", (string resumeid, QuickMessage message) =>
            {
                var r = seed.resumes.FirstOrDefault(x => x.resumeid == resumeid);
                if (r == null)
                    return Results.NotFound();
                if (string.IsNullOrWhiteSpace(message.message))
                    return Results.BadRequest("a message is needed");
                lock (r.messages) r.messages.Add(message.message);
                app.Logger.LogInformation("Resume {resumeid}: quick message from {email}", resumeid, message.email);
                return Results.Ok(new { count = r.messages.Count });
            });
        }

        static string Ago(DateTime date)
        {
            int days = (int)(DateTime.Today - date.Date).TotalDays;
            return days <= 0 ? "Today" : days == 1 ? "1 day ago" : days < 60 ? days + " days ago" : days / 30 + " months ago";
        }

        static object Profile(SeekerProfile p) => new
        {
            skills = p.skills.Select(s => new { s.skillid, skills = s.skill, yearsofexperience = Years(s.years), rating = s.rating + "/10" }),
            experiences = p.experiences.Select(e => new { e.expid, jobcompany = e.company, e.designation, frmmonthname = "From " + e.from.ToString("MMM yyyy", Us) })
        };

        static IEnumerable<Resume> Similar(Seed seed, Resume r) =>
            seed.resumes.Where(x => x != r && x.cityurl == r.cityurl && x.industry == r.industry);

        static string Years(int years) => years + (years == 1 ? " year" : " years");

        static string Star(ResumeSkill s, int n) => n <= s.rating ? "StarFilled.png" : "StarEmpty.png";

        /// <summary>A resume as the listing's card shows it.</summary>
        static object Card(Seed seed, Resume r)
        {
            var city = seed.cities.First(c => c.cityurl == r.cityurl);
            return new
            {
                r.resumeid,
                Rolename = r.role,
                Name = r.name,
                Photo = r.photo,
                Experience = Years(r.experience),
                City = city.city + ", " + city.statecode,
                Education = r.education,
                Industry = r.industry,
                Skills = string.Join(", ", r.skills.Select(s => s.skill)),
                experiencevisible = true,
                educationvisible = !string.IsNullOrEmpty(r.education),
                industryvisible = !string.IsNullOrEmpty(r.industry),
                skillsvisible = r.skills.Count > 0,
                profilevisible = r.publicprofile,
                downloadvisible = r.cv != null,
                cvurl = r.cv
            };
        }
    }
}
