namespace Api
{
    public class LsCategory
    {
        public string primarytagid { get; set; }
        public string primarytag { get; set; }
    }

    public class LsServiceType
    {
        public string tagid { get; set; }
        public string tag { get; set; }
        public string primarytagid { get; set; }
    }

    public class LsHours
    {
        public string open { get; set; }
        public string close { get; set; }
    }

    public class LsBusiness
    {
        public string bizid { get; set; }
        public string title { get; set; }
        public string primarytagid { get; set; }
        public List<string> servicetypes { get; set; }
        public string cityurl { get; set; }
        public string street { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
        public double rating { get; set; }
        public int reviews { get; set; }
        public string offer { get; set; }
        /// <summary>Open hours, the same each day; "00:00"-"24:00" is open all day; none is not open.</summary>
        public LsHours hours { get; set; }
        public string phone { get; set; }
        public string image { get; set; }
    }

    /// <summary>Local Services: categories, their service types and the businesses listed under them.</summary>
    public static class LocalService
    {
        const int PageSize = 3;

        public static void MapLocalService(this WebApplication app, Seed seed)
        {
            app.MapGet("/localservice/categories", () =>
                seed.lscategories.OrderBy(c => c.primarytag, StringComparer.OrdinalIgnoreCase));

            // The service types of a category, or of the category that a service type belongs to.
            app.MapGet("/localservice/servicetypes", (string tagid) =>
            {
                var category = seed.lsservicetypes.FirstOrDefault(t => t.tagid == tagid)?.primarytagid ?? tagid;
                return seed.lsservicetypes.Where(t => t.primarytagid == category).Select(t => new { t.tagid, t.tag });
            });

            // Categories first, then service types, whose name holds the keyword.
            app.MapGet("/localservice/search", (string keyword) =>
                seed.lscategories.Where(c => Holds(c.primarytag, keyword))
                    .Concat(seed.lsservicetypes.Where(t => Holds(t.tag, keyword))
                        .Select(t => new LsCategory { primarytagid = t.tagid, primarytag = t.tag })));

            app.MapGet("/localservice/listing", (string tagids, string cityurl, int? page, string sort, bool? opennow, int? minmiles, int? maxmiles) =>
            {
                var tags = (tagids ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                var city = seed.cities.FirstOrDefault(c => c.cityurl == cityurl);
                if (city == null)
                    return Results.NotFound();
                var now = TimeOnly.FromDateTime(DateTime.Now);
                var found = seed.lsbusinesses
                    .Where(b => b.cityurl == cityurl && (tags.Contains(b.primarytagid) || b.servicetypes.Any(tags.Contains)))
                    .Select(b => (biz: b, miles: Miles(city.lat, city.lng, b.lat, b.lng), open: IsOpen(b.hours, now)))
                    .Where(b => opennow != true || b.open)
                    .Where(b => b.miles >= (minmiles ?? 0) && b.miles <= (maxmiles ?? double.MaxValue));
                found = sort switch
                {
                    "rating" => found.OrderByDescending(b => b.biz.rating),
                    "distance" => found.OrderBy(b => b.miles),
                    _ => found
                };
                var all = found.ToList();
                int number = Math.Max(page ?? 1, 1);
                return Results.Ok(new
                {
                    total = all.Count,
                    listings = all.Skip((number - 1) * PageSize).Take(PageSize).Select(b => Row(seed, b.biz, b.miles, b.open))
                });
            });
        }

        static bool Holds(string name, string keyword) =>
            !string.IsNullOrWhiteSpace(keyword) && name.Contains(keyword.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>Great-circle distance in miles.</summary>
        internal static double Miles(double lat1, double lng1, double lat2, double lng2)
        {
            double Rad(double degrees) => degrees * Math.PI / 180;
            double a = Math.Pow(Math.Sin(Rad(lat2 - lat1) / 2), 2)
                + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(Rad(lng2 - lng1) / 2), 2);
            return 3958.8 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        static bool IsAllDay(LsHours hours) => hours != null && hours.open == "00:00" && hours.close == "24:00";

        static bool IsOpen(LsHours hours, TimeOnly now)
        {
            if (hours == null) return false;
            if (IsAllDay(hours)) return true;
            return now >= TimeOnly.Parse(hours.open) && now < TimeOnly.Parse(hours.close);
        }

        /// <summary>A business as the listing's row shows it.</summary>
        static object Row(Seed seed, LsBusiness b, double miles, bool open)
        {
            bool regular = b.hours != null && !IsAllDay(b.hours);
            bool image = !string.IsNullOrEmpty(b.image);
            bool phone = !string.IsNullOrEmpty(b.phone);
            return new
            {
                b.bizid,
                b.title,
                isofferavail = !string.IsNullOrEmpty(b.offer),
                offertitle = b.offer,
                isratingavail = b.reviews > 0,
                rating = b.rating.ToString("0.0"),
                starimg = "star" + (int)Math.Round(b.rating) + ".png",
                reviews = b.reviews + (b.reviews == 1 ? " review" : " reviews"),
                levels = string.Join(", ", seed.lsservicetypes.Where(t => b.servicetypes.Contains(t.tagid)).Select(t => t.tag)),
                streetname = b.street,
                ismilesavail = true,
                totalmiles = miles.ToString("0.0") + " mi",
                timingavail = regular,
                timing1 = "Open now",
                timing1avail = regular && open,
                timing2 = regular ? Clock(b.hours.open) + " - " + Clock(b.hours.close) : null,
                timing2avail = regular,
                timing3 = "Closed now",
                timing3avail = regular && !open,
                timingavailother = IsAllDay(b.hours),
                timingother = "Open 24 hours",
                ImgVisible = image,
                thumbimgurl = b.image,
                NoimgVisible = !image,
                nobizimg = b.title.Substring(0, 1).ToUpperInvariant(),
                Isvirtualno = phone,
                Novirtualno = !phone,
                virtualno = b.phone
            };
        }

        static string Clock(string time) => TimeOnly.Parse(time).ToString("h:mm tt", System.Globalization.CultureInfo.InvariantCulture);
    }
}
