using System.Globalization;

namespace Api
{
    public class Roommate
    {
        public string adid { get; set; }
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

    /// <summary>Roommates: an ad in full, the responses sent to it and the reports of it.</summary>
    public static class Roommates
    {
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        public static void MapRoommates(this WebApplication app, Seed seed)
        {
            app.MapGet("/roommates/reportreasons", () => seed.reportreasons.Select(r => new { reportlist = r }));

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
