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

    public class QuickMessage
    {
        public string message { get; set; }
        public string email { get; set; }
    }

    /// <summary>Local Jobs: the resumes of a city (searched, filtered, saved by a user), one resume in full, similar resumes, quick messages.</summary>
    public static class LocalJobs
    {
        const int PageSize = 3;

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
