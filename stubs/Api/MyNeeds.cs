using System.Globalization;

namespace Api
{
    /// <summary>
    /// A user's ad as My Needs lists it. Local Services ads (and partial ones, whose listing is
    /// not finished) and some others are seeded; job ads, roommate ads and daycare orders that
    /// the user posts join the first time My Needs is asked.
    /// </summary>
    public class MyAd
    {
        public string userid { get; set; }
        /// <summary>ls, rm, rt, dc or jobs.</summary>
        public string area { get; set; }
        public string adid { get; set; }
        public string title { get; set; }
        public DateTime addate { get; set; }
        public string location { get; set; }
        public string adtype { get; set; }
        /// <summary>A partial Local Services ad: the step it stopped at ("package" or "details"), with its tags and street.</summary>
        public string partialstep { get; set; }
        public string primarytag { get; set; }
        public string tag { get; set; }
        public string streetname { get; set; }
        public bool disabled { get; set; }
        public bool verified { get; set; }
        public bool paid { get; set; }
        public bool prime { get; set; }
        public string receipt { get; set; }
        public List<string> responses { get; set; } = new List<string>();
        public DaycareAdPost daycare { get; set; }
    }

    public class LsPrimePackage
    {
        public string packageid { get; set; }
        public string Name { get; set; }
        public decimal amount { get; set; }
        public List<string> features { get; set; }
    }

    public class LsPrimePayment
    {
        public string adid { get; set; }
        public string packageid { get; set; }
        public string userid { get; set; }
    }

    /// <summary>My Needs: the signed-in user's ads in each area and what can be done with each; the prime packages of a Local Services ad.</summary>
    public static class MyNeeds
    {
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        public static void MapMyNeeds(this WebApplication app, Seed seed)
        {
            MyAd Find(string area, string adid, string userpid) =>
                seed.myneeds.FirstOrDefault(a => a.area == area && a.adid == adid && a.userid == userpid);

            app.MapGet("/myneeds", (string userpid) =>
            {
                var user = seed.users.FirstOrDefault(u => u.userid == userpid);
                if (user == null)
                    return Results.Unauthorized();
                Join(seed, userpid);
                var mine = seed.myneeds.Where(a => a.userid == userpid).OrderByDescending(a => a.addate).ToList();
                IEnumerable<object> Of(string area, bool partial = false) =>
                    mine.Where(a => a.area == area && (a.partialstep != null) == partial).Select(a => Card(seed, a));
                return Results.Ok(new { lspartial = Of("ls", true), ls = Of("ls"), rm = Of("rm"), rt = Of("rt"), dc = Of("dc"), jobs = Of("jobs") });
            });

            app.MapPost("/myneeds/{area}/{adid}/{action}", (string area, string adid, string action, DaycareUserRequest request) =>
            {
                var ad = Find(area, adid, request.userpid);
                var user = seed.users.FirstOrDefault(u => u.userid == request.userpid);
                if (ad == null || user == null)
                    return Results.NotFound();
                switch (action)
                {
                    case "enable":
                    case "disable":
                        ad.disabled = action == "disable";
                        return Results.Ok(new { message = ad.title + (ad.disabled ? " is disabled." : " is enabled.") });
                    case "mailreceipt":
                        if (ad.receipt == null)
                            return Results.NotFound();
                        app.Logger.LogInformation("Mail to {email}: {receipt}", user.email, ad.receipt);
                        return Results.Ok(new { message = "The receipt has been mailed to " + user.email + "." });
                    case "verifymail":
                        app.Logger.LogInformation("Mail to {email}: please verify your ad {title}", user.email, ad.title);
                        return Results.Ok(new { message = "A verification mail has been sent to " + user.email + "." });
                    default:
                        return Results.NotFound();
                }
            });

            app.MapGet("/myneeds/{area}/{adid}/receipt", (string area, string adid, string userpid) =>
                Find(area, adid, userpid)?.receipt is string receipt ? Results.Ok(new { message = receipt }) : Results.NotFound());

            app.MapGet("/myneeds/{area}/{adid}/responses", (string area, string adid, string userpid) =>
            {
                var ad = Find(area, adid, userpid);
                return ad == null ? Results.NotFound() : Results.Ok(Responses(seed, ad));
            });

            // Only a partial ad is removed.
            app.MapDelete("/myneeds/{area}/{adid}", (string area, string adid, string userpid) =>
            {
                var ad = Find(area, adid, userpid);
                if (ad?.partialstep == null)
                    return Results.NotFound();
                lock (seed.myneeds) seed.myneeds.Remove(ad);
                return Results.Ok();
            });

            app.MapGet("/localservice/primepackages", (string adid) =>
                seed.lsprimepackages.Select(p => new { p.packageid, p.Name, p.amount, descriptions = p.features.Select(f => new { Desc = f }) }));

            // The package is given only when the payment goes through, which the stand-in never lets it.
            app.MapPost("/localservice/primepackages/pay", (LsPrimePayment payment) =>
            {
                var ad = Find("ls", payment.adid, payment.userid);
                var package = seed.lsprimepackages.FirstOrDefault(p => p.packageid == payment.packageid);
                if (ad == null || package == null)
                    return Results.NotFound();
                var charge = Payments.Charge(app, "PP-" + ad.adid + "-" + package.packageid, package.amount);
                ad.prime = charge.paid;
                return Results.Ok(new { charge.paid, charge.message });
            });
        }

        /// <summary>Whether the user disabled the ad of an area, which its listing then leaves out.</summary>
        internal static bool Disabled(Seed seed, string area, string adid) =>
            seed.myneeds.Any(a => a.area == area && a.adid == adid && a.disabled);

        /// <summary>The job ads, roommate ads and daycare orders the user posted that My Needs does not hold yet.</summary>
        static void Join(Seed seed, string userpid)
        {
            lock (seed.myneeds)
            {
                bool Held(string area, string adid) => seed.myneeds.Any(a => a.area == area && a.adid == adid);
                foreach (var ad in seed.jobads.Where(j => j.userid == userpid && !Held("jobs", j.adid)).ToList())
                    seed.myneeds.Add(new MyAd { userid = userpid, area = "jobs", adid = ad.adid, title = ad.title, addate = ad.postedon, location = seed.cities.FirstOrDefault(c => c.cityurl == ad.cityurl)?.city, adtype = ad.employmenttype, verified = true, paid = true });
                foreach (var ad in seed.roommates.Where(r => r.agentid == userpid && !Held("rm", r.adid)).ToList())
                    seed.myneeds.Add(new MyAd { userid = userpid, area = "rm", adid = ad.adid, title = ad.title, addate = DateTime.Today, location = ad.street, adtype = ad.adtype, verified = true, paid = true });
                foreach (var order in seed.daycareorders.Where(o => o.userid == userpid && !Held("dc", o.orderid)).ToList())
                    seed.myneeds.Add(new MyAd { userid = userpid, area = "dc", adid = order.orderid, title = order.caretype + " daycare", addate = DateTime.Today, location = order.placename, adtype = order.caretype, verified = true, paid = order.paid, daycare = order });
            }
        }

        static List<string> Responses(Seed seed, MyAd ad) => ad.area switch
        {
            "rt" => seed.rentals.FirstOrDefault(r => r.adid == ad.adid)?.responses.Select(r => r.contactname + ": " + r.message).ToList(),
            "rm" => seed.roommates.FirstOrDefault(r => r.adid == ad.adid)?.responses.Select(r => r.contactname + ": " + r.message).ToList(),
            "jobs" => seed.jobads.FirstOrDefault(j => j.adid == ad.adid)?.applicants.ToList(),
            _ => null
        } ?? ad.responses;

        /// <summary>An ad's card: its details and which of the actions it offers.</summary>
        static object Card(Seed seed, MyAd a)
        {
            bool live = a.partialstep == null && a.paid;
            bool payment = a.partialstep == "package" || a.partialstep == null && !a.paid;
            bool upgrade = live && a.area == "ls" && !a.prime, edit = a.area == "dc";
            return new
            {
                a.area, a.adid, a.title,
                addate = a.addate.ToString("MMM dd, yyyy", Us),
                a.location, a.adtype, a.primarytag, a.tag, a.streetname,
                responses = Responses(seed, a).Count + " Responses",
                AdTitlevisible = true,
                sendverificationmailvisible = !a.verified,
                enablevisible = live && a.disabled,
                disablevisible = live && !a.disabled,
                editvisible = edit,
                renewvisible = false,
                upgradevisible = upgrade,
                paymentvisible = payment,
                finishlistvisible = a.partialstep == "details",
                nooptionvisible = !live && !payment && !edit && a.partialstep == null,
                a.daycare
            };
        }
    }
}
