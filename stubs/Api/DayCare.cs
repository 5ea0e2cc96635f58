using System.Globalization;

namespace Api
{
    public class DaycareProvider
    {
        public string id { get; set; }
        public string agency { get; set; }
        public string category { get; set; }
        public string caretype { get; set; }
        public string cityurl { get; set; }
        public string address { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
        /// <summary>Featured providers come first, each with a close mark the user may tap to hide it.</summary>
        public bool featured { get; set; }
        public string days { get; set; }
        public string hours { get; set; }
        public string price { get; set; }
        public int capacity { get; set; }
        public List<string> offerings { get; set; } = new List<string>();
        public string image { get; set; }
        public string about { get; set; }
        public string availability { get; set; }
        public string experience { get; set; }
        public string servicesoffered { get; set; }
        public int enquiries { get; set; }
        public List<string> slots { get; set; } = new List<string>();
        public List<string> timings { get; set; } = new List<string>();
        public List<string> availabletimings { get; set; } = new List<string>();
        public List<string> agegroups { get; set; } = new List<string>();
        public List<string> languages { get; set; } = new List<string>();
        public List<string> serviceareas { get; set; } = new List<string>();
        public List<string> portfolio { get; set; } = new List<string>();
        public List<string> additionalservices { get; set; } = new List<string>();
        public List<string> virtualoptions { get; set; } = new List<string>();
        public List<string> servicetags { get; set; } = new List<string>();
        public List<string> photos { get; set; } = new List<string>();
        public List<string> videos { get; set; } = new List<string>();
        public List<DaycareReview> reviews { get; set; } = new List<DaycareReview>();
    }

    public class DaycareReview
    {
        public string reviewid { get; set; }
        public string contributor { get; set; }
        public string photourl { get; set; }
        public DateTime postedon { get; set; }
        public int rating { get; set; }
        public int work { get; set; }
        public int value { get; set; }
        public int service { get; set; }
        public string description { get; set; }
        public List<string> comments { get; } = new List<string>();
    }

    public class DaycareCategory
    {
        public string categoryid { get; set; }
        public string categoryname { get; set; }
        public List<string> types { get; set; }
    }

    public class DaycarePackage
    {
        public string packageid { get; set; }
        public string categoryid { get; set; }
        public string packagename { get; set; }
        public int validity { get; set; }
        public decimal amount { get; set; }
    }

    public class DaycareCoupon
    {
        public string code { get; set; }
        public int percent { get; set; }
    }

    /// <summary>A daycare ad as the app posts it to the cart, with its order.</summary>
    public class DaycareAdPost
    {
        public string userid { get; set; }
        public string categoryid { get; set; }
        public string caretype { get; set; }
        public string childrenprice { get; set; }
        public string toddlerprice { get; set; }
        public string infantprice { get; set; }
        public bool meals { get; set; }
        public bool homevisit { get; set; }
        public string placename { get; set; }
        public string orderid { get; set; }
        public bool paid { get; set; }
    }

    /// <summary>What the app sends for the user's shortlist, a hidden featured provider or a review comment.</summary>
    public class DaycareUserRequest
    {
        public string userpid { get; set; }
        public string comment { get; set; }
    }

    /// <summary>
    /// DayCare: the providers of a city or within 30 miles of it, a page at a time, filtered,
    /// searched and sorted by distance or name; featured providers a user hides; a provider in
    /// full; a shortlist per user, and comments on reviews.
    /// </summary>
    public static class DayCare
    {
        const int PageSize = 3;
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        static HashSet<string> Of(Dictionary<string, HashSet<string>> sets, string userpid)
        {
            lock (sets)
                return sets.TryGetValue(userpid ?? "0", out var set) ? set : sets[userpid ?? "0"] = new HashSet<string>();
        }

        public static void MapDayCare(this WebApplication app, Seed seed)
        {
            // Each user's shortlist, and the featured providers each user hid.
            var shortlists = new Dictionary<string, HashSet<string>>();
            var hiddenfeatured = new Dictionary<string, HashSet<string>>();
            app.MapGet("/daycare/categories", () => seed.daycarecategories);

            app.MapGet("/daycare/package", (string primarycategoryid, string newcityurl) =>
            {
                var package = seed.daycarepackages.FirstOrDefault(p => p.categoryid == primarycategoryid);
                if (package == null || !seed.cities.Any(c => c.cityurl == newcityurl))
                    return Results.NotFound();
                return Results.Ok(package);
            });

            // The discount that a known coupon gives on a package's amount.
            app.MapGet("/daycare/coupon", (string couponcode, string ordergroup) =>
            {
                var coupon = seed.daycarecoupons.FirstOrDefault(c => string.Equals(c.code, couponcode?.Trim(), StringComparison.OrdinalIgnoreCase));
                var package = seed.daycarepackages.FirstOrDefault(p => p.packageid == ordergroup);
                if (package == null)
                    return Results.NotFound();
                if (coupon == null)
                    return Results.BadRequest("This coupon code is not valid.");
                return Results.Ok(new { resultinformation = Discount(package, coupon).ToString("0.00", CultureInfo.InvariantCulture) });
            });

            app.MapGet("/daycare", (string cityurl, int? page, string sort, string category, string caretype, string keyword, string userpid, bool? saved, bool? miles) =>
            {
                var city = seed.cities.FirstOrDefault(c => c.cityurl == cityurl);
                if (city == null)
                    return Results.NotFound();
                var hidden = Of(hiddenfeatured, userpid);
                var shortlist = Of(shortlists, userpid);
                var found = seed.daycares
                    .Select(p => (p, miles: LocalService.Miles(city.lat, city.lng, p.lat, p.lng)))
                    .Where(x => miles == true ? x.miles <= 30 : x.p.cityurl == cityurl)
                    .Where(x => saved != true || shortlist.Contains(x.p.id))
                    .Where(x => !(x.p.featured && hidden.Contains(x.p.id)))
                    .Where(x => string.IsNullOrEmpty(category) || x.p.category == category)
                    .Where(x => string.IsNullOrEmpty(caretype) || x.p.caretype == caretype)
                    .Where(x => string.IsNullOrWhiteSpace(keyword) || new[] { x.p.agency, x.p.address, x.p.category }.Concat(x.p.offerings)
                        .Any(t => t.Contains(keyword.Trim(), StringComparison.OrdinalIgnoreCase)));
                var all = (sort == "name" ? found.OrderBy(x => x.p.agency) : found.OrderByDescending(x => x.p.featured).ThenBy(x => x.miles)).ToList();
                int number = Math.Max(page ?? 1, 1);
                return Results.Ok(new
                {
                    total = all.Count,
                    listings = all.Skip((number - 1) * PageSize).Take(PageSize).Select(x => Card(x.p, x.miles))
                });
            });

            app.MapPost("/daycare/{id}/hide", (string id, DaycareUserRequest request) =>
            {
                var p = seed.daycares.FirstOrDefault(x => x.id == id);
                if (p == null || !p.featured)
                    return Results.NotFound();
                var hidden = Of(hiddenfeatured, request.userpid);
                lock (hidden) hidden.Add(id);
                return Results.Ok();
            });

            app.MapGet("/daycare/{id}", (string id) =>
            {
                var p = seed.daycares.FirstOrDefault(x => x.id == id);
                if (p == null)
                    return Results.NotFound();
                string[] Stars(Func<DaycareReview, int> rating)
                {
                    int n = p.reviews.Count == 0 ? 0 : (int)Math.Round(p.reviews.Average(rating), MidpointRounding.AwayFromZero);
                    return Enumerable.Range(1, 5).Select(i => i <= n ? "StarFilled.png" : "StarEmpty.png").ToArray();
                }
                return Results.Ok(new
                {
                    p.id,
                    CompanyName = p.agency,
                    Image = p.image,
                    About = p.about,
                    Availability = p.availability,
                    Experience = p.experience,
                    ServicesOffered = p.servicesoffered,
                    mapurl = "https://maps.google.com/?q=" + p.lat.ToString(Us) + "," + p.lng.ToString(Us),
                    p.enquiries,
                    p.slots, p.timings, p.availabletimings, p.agegroups, p.languages, p.serviceareas, p.portfolio,
                    p.additionalservices, p.virtualoptions, p.servicetags, p.photos, p.videos,
                    customerstars = Stars(r => r.rating),
                    workstars = Stars(r => r.work),
                    valuestars = Stars(r => r.value),
                    customersubstars = Stars(r => r.service),
                    reviews = p.reviews.Select(r => new
                    {
                        r.reviewid,
                        r.contributor,
                        r.photourl,
                        imgvisible = !string.IsNullOrEmpty(r.photourl),
                        imgnovisible = string.IsNullOrEmpty(r.photourl),
                        imgtext = r.contributor.Substring(0, 1),
                        postedago = r.postedon.ToString("MMM dd, yyyy", Us),
                        rating = r.rating + ".0",
                        r.description
                    })
                });
            });

            app.MapPost("/daycare/{id}/shortlist", (string id, DaycareUserRequest request) =>
            {
                if (!seed.daycares.Any(x => x.id == id))
                    return Results.NotFound();
                if (!seed.users.Any(u => u.userid == request.userpid))
                    return Results.Unauthorized();
                var shortlist = Of(shortlists, request.userpid);
                bool shortlisted;
                lock (shortlist)
                    shortlisted = shortlist.Add(id) || !shortlist.Remove(id);
                return Results.Ok(new { shortlisted });
            });

            app.MapPost("/daycare/{id}/reviews/{reviewid}/comments", (string id, string reviewid, DaycareUserRequest request) =>
            {
                var review = seed.daycares.FirstOrDefault(x => x.id == id)?.reviews.FirstOrDefault(r => r.reviewid == reviewid);
                if (review == null)
                    return Results.NotFound();
                if (string.IsNullOrWhiteSpace(request.comment))
                    return Results.BadRequest("a comment is needed");
                lock (review.comments) review.comments.Add(request.comment.Trim());
                return Results.Ok(new { comments = review.comments.Count });
            });
        }

        internal static decimal Discount(DaycarePackage package, DaycareCoupon coupon) =>
            coupon == null ? 0 : Math.Round(package.amount * coupon.percent / 100, 2);

        /// <summary>
        /// A daycare ad's order: its package less a coupon, charged at the gateway; the ad is kept
        /// unpaid and joins no listing.
        /// </summary>
        internal static IResult Order(WebApplication app, Seed seed, JobCart cart)
        {
            var package = seed.daycarepackages.FirstOrDefault(p => p.packageid == cart.packageid);
            if (package == null || string.IsNullOrEmpty(cart.daycare.caretype))
                return Results.BadRequest("a package and a care type are needed");
            var coupon = seed.daycarecoupons.FirstOrDefault(c => string.Equals(c.code, cart.couponcode, StringComparison.OrdinalIgnoreCase));
            // A new ad gets its order; an ad posted before is paid under its own.
            if (string.IsNullOrEmpty(cart.daycare.orderid))
            {
                cart.daycare.orderid = "DC" + (seed.daycareorders.Count + 1);
                cart.daycare.userid = cart.userid;
                lock (seed.daycareorders) seed.daycareorders.Add(cart.daycare);
            }
            var payment = Payments.Charge(app, cart.daycare.orderid, package.amount - Discount(package, coupon));
            cart.daycare.paid = payment.paid;
            return Results.Ok(new { cart.daycare.orderid, payment.paid, payment.message });
        }

        /// <summary>A provider as the listing's row shows it: four capacity labels, up to ten offerings, the address and distance.</summary>
        static Dictionary<string, object> Card(DaycareProvider p, double miles)
        {
            var card = new Dictionary<string, object>
            {
                ["Id"] = p.id,
                ["AgencyName"] = p.agency,
                ["mapIconVisible"] = true,
                ["ContainerLabel3Visible"] = true,
                ["refreshSimilarJob"] = p.featured,
                ["ContainerLabel3"] = p.category,
                ["ContainerLabel4"] = p.caretype,
                ["ContainerLabel5"] = p.address + " · " + miles.ToString("0.0", Us) + " mi",
                ["ContainerLabel5Visible"] = true
            };
            string[] capacities = { p.days, p.hours, p.price, p.capacity > 0 ? p.capacity + " children" : null };
            for (int i = 0; i < 4; i++)
            {
                card["CapacityLabel" + (i + 1)] = capacities[i];
                card["CapacityLabelVisible" + (i + 1)] = !string.IsNullOrEmpty(capacities[i]);
            }
            for (int i = 0; i < 10; i++)
            {
                card["InnovationLabel" + (i + 1)] = i < p.offerings.Count ? p.offerings[i] : null;
                card["InnovationLabelVisible" + (i + 1)] = i < p.offerings.Count;
            }
            return card;
        }
    }
}
