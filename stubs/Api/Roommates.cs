using System.Globalization;

namespace Api
{
    public class Roommate
    {
        public string adid { get; set; }
        public string category { get; set; }
        public string adtype { get; set; }
        public string title { get; set; }
        public string cityurl { get; set; }
        public string street { get; set; }
        public int rent { get; set; }
        public string pricemode { get; set; }
        public DateTime movein { get; set; }
        public string gender { get; set; }
        public string stayperiod { get; set; }
        public int accommodates { get; set; }
        public bool attachedbath { get; set; }
        public List<string> amenities { get; set; } = new List<string>();
        public string contactname { get; set; }
        public string description { get; set; }
        /// <summary>The user who posted the ad; none for the seed's ads.</summary>
        public string agentid { get; set; }
        /// <summary>The responses and reports sent about the ad, kept in memory.</summary>
        public List<RoommateMessage> responses { get; } = new List<RoommateMessage>();
        public List<RoommateMessage> reports { get; } = new List<RoommateMessage>();
    }

    /// <summary>A response to a roommate ad, or a report of it.</summary>
    public class RoommateMessage
    {
        public string contactname { get; set; }
        public string email { get; set; }
        public string rent { get; set; }
        public string countrycode { get; set; }
        public string phone { get; set; }
        public string movein { get; set; }
        public string message { get; set; }
        public bool allowcontact { get; set; }
        public string reason { get; set; }
    }

    /// <summary>A roommate ad as the app posts it: lcf's choices first, then its title and description.</summary>
    public class RoommatePost
    {
        public string categoryid { get; set; }
        public string category { get; set; }
        public string adtype { get; set; }
        public DateTime movein { get; set; }
        public string gender { get; set; }
        public int rent { get; set; }
        public string pricemode { get; set; }
        public string stayperiod { get; set; }
        public string accommodates { get; set; }
        public string bathtype { get; set; }
        public string agentid { get; set; }
        public string title { get; set; }
        public string description { get; set; }
    }

    public class RoommateCategory
    {
        public string categoryid { get; set; }
        public string category { get; set; }
        public List<string> types { get; set; }
        public int ismyneed { get; set; }
    }

    /// <summary>What lcf's popups list.</summary>
    public class LcfLists
    {
        public List<string> rents { get; set; }
        public List<string> pricemodes { get; set; }
        public List<string> stayperiods { get; set; }
        public List<string> accommodates { get; set; }
        public List<string> bathtypes { get; set; }
    }

    /// <summary>
    /// Roommates: an ad in full, the responses sent to it and the reports of it; and new ads,
    /// which a signed-in user posts in two steps (lcf's choices, then title and description).
    /// </summary>
    public static class Roommates
    {
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        public static void MapRoommates(this WebApplication app, Seed seed)
        {
            app.MapGet("/roommates/reportreasons", () => seed.reportreasons.Select(r => new { reportlist = r }));
            app.MapGet("/roommates/categories", () => new { ROW_DATA = seed.roommatecategories });
            app.MapGet("/roommates/lcflists", () => seed.lcflists);

            var drafts = new Dictionary<int, RoommatePost>();
            app.MapPost("/roommates/posts", (RoommatePost post) =>
            {
                var l = seed.lcflists;
                if (!seed.users.Any(u => u.userid == post.agentid) || !seed.roommatecategories.Any(c => c.categoryid == post.categoryid))
                    return Results.NotFound();
                if (post.rent <= 0 || string.IsNullOrEmpty(post.gender) || !l.pricemodes.Contains(post.pricemode) || !l.stayperiods.Contains(post.stayperiod)
                    || !l.accommodates.Contains(post.accommodates) || !l.bathtypes.Contains(post.bathtype))
                    return Results.BadRequest("rent, gender and a listed price mode, stay period, accommodates and bath type are needed");
                int adid;
                lock (drafts)
                {
                    adid = 6000 + seed.roommates.Count + drafts.Count + 1;
                    drafts[adid] = post;
                }
                return Results.Ok(new { ROW_DATA = new[] { new { adid } } });
            });

            app.MapPost("/roommates/posts/{adid}/description", (int adid, RoommatePost text) =>
            {
                RoommatePost post;
                lock (drafts)
                    if (!drafts.TryGetValue(adid, out post))
                        return Results.NotFound();
                if (string.IsNullOrWhiteSpace(text.title) || string.IsNullOrWhiteSpace(text.description))
                    return Results.BadRequest("a title and a description are needed");
                var user = seed.users.First(u => u.userid == post.agentid);
                var ad = new Roommate
                {
                    adid = adid.ToString(),
                    category = post.category,
                    adtype = post.adtype,
                    title = text.title,
                    cityurl = user.cityurl,
                    street = "",
                    rent = post.rent,
                    pricemode = post.pricemode,
                    movein = post.movein,
                    gender = post.gender,
                    stayperiod = post.stayperiod,
                    accommodates = int.Parse(post.accommodates),
                    attachedbath = post.bathtype == seed.lcflists.bathtypes[0],
                    contactname = user.name,
                    description = text.description,
                    agentid = post.agentid
                };
                lock (drafts) drafts.Remove(adid);
                lock (seed.roommates) seed.roommates.Add(ad);
                app.Logger.LogInformation("Roommate ad {adid} posted by user {agentid}", adid, post.agentid);
                return Results.Ok(new { ROW_DATA = new[] { new { adid } } });
            });

            app.MapGet("/roommates/{adid}", (string adid) =>
            {
                var r = seed.roommates.FirstOrDefault(x => x.adid == adid);
                if (r == null)
                    return Results.NotFound();
                var details = new[] { r.gender + " preferred", r.stayperiod, "Accommodates " + r.accommodates, r.attachedbath ? "Attached bath" : "Shared bath" };
                return Results.Ok(new
                {
                    r.adid,
                    Title = r.title,
                    streetname = r.street,
                    price1 = r.rent.ToString("C0", Us),
                    Pricemode = r.pricemode,
                    movein = r.movein.ToString("MMM dd, yyyy", Us),
                    r.description,
                    r.contactname,
                    details = details.Select(d => new { category = d }),
                    amenities = r.amenities.Select(a => new { category = a }),
                    responsecount = r.responses.Count
                });
            });

            app.MapPost("/roommates/{adid}/responses", (string adid, RoommateMessage response) =>
            {
                var r = seed.roommates.FirstOrDefault(x => x.adid == adid);
                if (r == null)
                    return Results.NotFound();
                if (new[] { response.contactname, response.email, response.phone, response.message }.Any(string.IsNullOrWhiteSpace))
                    return Results.BadRequest("name, email, phone and message are needed");
                lock (r.responses) r.responses.Add(response);
                app.Logger.LogInformation("Roommate ad {adid}: response from {email}", adid, response.email);
                return Results.Ok(new { responsecount = r.responses.Count });
            });

            app.MapPost("/roommates/{adid}/reports", (string adid, RoommateMessage report) =>
            {
                var r = seed.roommates.FirstOrDefault(x => x.adid == adid);
                if (r == null)
                    return Results.NotFound();
                if (!seed.reportreasons.Contains(report.reason) || string.IsNullOrWhiteSpace(report.email))
                    return Results.BadRequest("a listed reason and an email are needed");
                lock (r.reports) r.reports.Add(report);
                app.Logger.LogInformation("Roommate ad {adid} reported by {email}: {reason}", adid, report.email, report.reason);
                return Results.Ok(new { reportcount = r.reports.Count });
            });
        }
    }
}
