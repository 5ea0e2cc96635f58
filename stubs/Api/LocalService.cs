using System.Globalization;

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
        public bool claimed { get; set; }
        public List<LsSubService> subservices { get; set; } = new List<LsSubService>();
        public List<LsClass> classes { get; set; } = new List<LsClass>();
        public List<string> photos { get; set; } = new List<string>();
        public List<LsVideo> videos { get; set; } = new List<LsVideo>();
        public List<LsReview> reviewlist { get; set; } = new List<LsReview>();
        /// <summary>What users send, kept in memory: the owner's claim, messages, uploaded media.</summary>
        public LsContact owner { get; set; }
        public List<LsContact> messages { get; } = new List<LsContact>();
        public List<LsMedia> uploads { get; } = new List<LsMedia>();
        /// <summary>Quotes and responses asked of the business, once their code was verified.</summary>
        public List<LsLead> leads { get; } = new List<LsLead>();
    }

    /// <summary>A quote (with a sub-service) or a response asked of a business, verified by a code sent to the mobile.</summary>
    public class LsLead
    {
        public string bizid { get; set; }
        public string subservice { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string countrycode { get; set; }
        public string mobile { get; set; }
        public string message { get; set; }
        /// <summary>The code, when the lead comes back with it.</summary>
        public string otp { get; set; }
    }

    public class LsSubService
    {
        public string name { get; set; }
        public decimal? price { get; set; }
    }

    /// <summary>An online class: what it teaches, its batches (timings) with the seats left, and the doubts asked about it.</summary>
    public class LsClass
    {
        public string classid { get; set; }
        public string title { get; set; }
        public string instructor { get; set; }
        public string mode { get; set; }
        public int size { get; set; }
        public string experience { get; set; }
        public string levels { get; set; }
        public string age { get; set; }
        public string length { get; set; }
        public string tags { get; set; }
        public string languages { get; set; }
        public decimal amount { get; set; }
        public List<string> plans { get; set; } = new List<string>();
        public List<string> syllabus { get; set; } = new List<string>();
        public List<LsTiming> timings { get; set; } = new List<LsTiming>();
        public List<LsDoubt> doubts { get; set; } = new List<LsDoubt>();
        /// <summary>The first batch with a seat left, or null.</summary>
        public LsTiming Next => timings.FirstOrDefault(t => t.seats > 0);
    }

    public class LsTiming
    {
        public string timingid { get; set; }
        public DateTime date { get; set; }
        public string time { get; set; }
        public int seats { get; set; }
    }

    public class LsDoubt
    {
        public string q { get; set; }
        public string a { get; set; }
    }

    public class LsVideo
    {
        public string url { get; set; }
        public string thumb { get; set; }
    }

    public class LsReview
    {
        public string contributor { get; set; }
        public double rating { get; set; }
        public string text { get; set; }
        public string photo { get; set; }
    }

    public class LsContact
    {
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string message { get; set; }
    }

    public class LsMedia
    {
        public int id { get; set; }
        public string kind { get; set; }
        public string name { get; set; }
        public byte[] bytes { get; set; }
    }

    /// <summary>
    /// Local Services: categories, their service types, the businesses listed under them, a
    /// business in full, and what users send a business: a claim, messages, media.
    /// </summary>
    public static class LocalService
    {
        const int PageSize = 3;
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");
        static readonly string[] MediaKinds = { "photo", "video", "audio" };
        static int _lastMediaId;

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
                    .Where(b => !MyNeeds.Disabled(seed, "ls", b.bizid))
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

            app.MapGet("/localservice/business/{bizid}", (string bizid, HttpRequest request) =>
            {
                var b = seed.lsbusinesses.FirstOrDefault(x => x.bizid == bizid);
                return b == null ? Results.NotFound() : Results.Ok(Detail(seed, b, request.Scheme + "://" + request.Host));
            });

            app.MapPost("/localservice/business/{bizid}/claim", (string bizid, LsContact owner) =>
            {
                var b = seed.lsbusinesses.FirstOrDefault(x => x.bizid == bizid);
                if (b == null)
                    return Results.NotFound();
                if (b.claimed)
                    return Results.Conflict("the business is claimed already");
                if (new[] { owner.name, owner.email, owner.phone }.Any(string.IsNullOrWhiteSpace))
                    return Results.BadRequest("name, email and phone are needed");
                b.claimed = true;
                b.owner = owner;
                app.Logger.LogInformation("Business {bizid}: claimed by {email}", bizid, owner.email);
                return Results.Ok();
            });

            app.MapPost("/localservice/business/{bizid}/messages", (string bizid, LsContact message) =>
            {
                var b = seed.lsbusinesses.FirstOrDefault(x => x.bizid == bizid);
                if (b == null)
                    return Results.NotFound();
                if (new[] { message.name, message.email, message.phone, message.message }.Any(string.IsNullOrWhiteSpace))
                    return Results.BadRequest("name, email, phone and message are needed");
                b.messages.Add(message);
                app.Logger.LogInformation("Business {bizid}: message from {email}", bizid, message.email);
                return Results.Ok(new { count = b.messages.Count });
            });

            // A photo, video or audio file of a business, as a form with its kind and the file.
            app.MapPost("/localservice/business/{bizid}/media", async (string bizid, HttpRequest request) =>
            {
                var b = seed.lsbusinesses.FirstOrDefault(x => x.bizid == bizid);
                if (b == null)
                    return Results.NotFound();
                var form = await request.ReadFormAsync();
                var file = form.Files["file"];
                string kind = form["kind"];
                if (file == null || !MediaKinds.Contains(kind))
                    return Results.BadRequest("a file and its kind (photo, video, audio) are needed");
                using var bytes = new MemoryStream();
                await file.CopyToAsync(bytes);
                var media = new LsMedia { id = Interlocked.Increment(ref _lastMediaId), kind = kind, name = file.FileName, bytes = bytes.ToArray() };
                lock (b.uploads) b.uploads.Add(media);
                app.Logger.LogInformation("Business {bizid}: {kind} {name} uploaded ({size} bytes)", bizid, kind, media.name, media.bytes.Length);
                return Results.Ok(new { media.id });
            });

            app.MapGet("/localservice/media/{id}", (int id) =>
            {
                var media = seed.lsbusinesses.SelectMany(b => b.uploads).FirstOrDefault(m => m.id == id);
                return media == null ? Results.NotFound() : Results.File(media.bytes, "application/octet-stream", media.name);
            });

            // Quotes and responses: kept pending until the code sent to the mobile comes back.
            var pending = new Pending<LsLead>(app.Services.GetRequiredService<Sms>(), "P");

            app.MapPost("/localservice/leads", (LsLead lead) =>
            {
                if (!seed.lsbusinesses.Any(b => b.bizid == lead.bizid))
                    return Results.NotFound();
                if (new[] { lead.name, lead.email, lead.countrycode, lead.mobile, lead.message }.Any(string.IsNullOrWhiteSpace))
                    return Results.BadRequest("name, email, mobile and message are needed");
                return Results.Ok(new { pinno = pending.Add(lead, lead.countrycode + lead.mobile) });
            });

            // The code counts only for the business and the mobile it was sent for.
            app.MapPost("/localservice/leads/{pinno}/verify", (string pinno, LsLead code) =>
            {
                var waiting = pending.Item(pinno);
                if (waiting == null)
                    return Results.NotFound();
                if (code.bizid != waiting.bizid || code.mobile != pending.Mobile(pinno))
                    return Results.BadRequest("wrong code");
                var lead = pending.Verify(pinno, code.otp);
                if (lead == null)
                    return Results.BadRequest("wrong code");
                var b = seed.lsbusinesses.First(x => x.bizid == lead.bizid);
                lock (b.leads) b.leads.Add(lead);
                app.Logger.LogInformation("Business {bizid}: {kind} from {email} ({count} in all)", b.bizid, lead.subservice == null ? "response" : "quote", lead.email, b.leads.Count);
                return Results.Ok(new { count = b.leads.Count });
            });
            pending.MapResend(app, "/localservice/leads");

            // Likes of marketplace products: entry 0 likes, any other entry takes the like back.
            var likes = new Dictionary<long, HashSet<long>>();
            app.MapPost("/localservice/marketplace/{id}/like", (long id, long uid, int entry) =>
            {
                lock (likes)
                {
                    if (!likes.TryGetValue(id, out var users))
                        likes[id] = users = new HashSet<long>();
                    if (entry == 0) users.Add(uid); else users.Remove(uid);
                    return Results.Ok(new { count = users.Count });
                }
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

        /// <summary>A business in full, as LS_Detail shows it; media uploaded to it are served from baseurl.</summary>
        static object Detail(Seed seed, LsBusiness b, string baseurl)
        {
            string Url(LsMedia m) => baseurl + "/localservice/media/" + m.id;
            List<LsMedia> uploads;
            lock (b.uploads) uploads = b.uploads.ToList();
            var services = b.subservices.Count > 0 ? b.subservices
                : new List<LsSubService> { new LsSubService { name = seed.lscategories.First(c => c.primarytagid == b.primarytagid).primarytag } };
            return new
            {
                b.bizid,
                b.title,
                b.street,
                b.phone,
                rating = b.rating.ToString("0.0") + " (" + b.reviews + (b.reviews == 1 ? " review)" : " reviews)"),
                hours = b.hours == null ? "Hours not listed" : IsAllDay(b.hours) ? "Open 24 hours" : "Open " + Clock(b.hours.open) + " - " + Clock(b.hours.close),
                shareurl = "https://app.example/localservice/" + b.bizid,
                rows = services.Select(s => new
                {
                    BusinessID = b.bizid,
                    Title = b.title,
                    Billing = b.claimed ? 1 : 0,
                    Flag = b.claimed ? 2 : 0,
                    Submenu = s.name,
                    Originalprice = s.price?.ToString("C0", Us),
                    OriginalpriceVisible = s.price != null
                }),
                classes = b.classes.Select(c => new
                {
                    c.classid,
                    timingid = c.Next?.timingid,
                    classmastertitle = c.title,
                    instructorname = c.instructor,
                    classmode = c.mode,
                    sizeallowtxt = "Up to " + c.size + " students",
                    sizeallowed = c.size + " students",
                    classexperience = c.experience,
                    classlevels = c.levels,
                    avgage = c.age,
                    c.age,
                    classlength = c.length,
                    ptag = c.tags,
                    c.languages,
                    batchdate = c.Next == null ? null : Day(c.Next.date),
                    classdate = c.Next == null ? "No batch open" : Day(c.Next.date),
                    batchtime = c.Next?.time,
                    classtime = c.Next?.time,
                    finalamount = c.amount.ToString("C0", Us),
                    amount = c.amount.ToString("C0", Us),
                    batchseatsleft = Seats(c.Next),
                    seatsleft = Seats(c.Next),
                    isbatchavail = c.Next != null
                }),
                photos = b.photos.Concat(uploads.Where(m => m.kind == "photo").Select(Url)).Select(url => new { thumburl = url }),
                videos = b.videos.Select(v => new { videoimgurl = v.thumb, videourl = v.url })
                    .Concat(uploads.Where(m => m.kind == "video").Select(m => new { videoimgurl = (string)null, videourl = Url(m) })),
                audios = uploads.Where(m => m.kind == "audio").Select(m => m.name),
                reviewlist = b.reviewlist.Select(r => new
                {
                    photourl = r.photo,
                    imgvisible = r.photo != null,
                    imgtext = r.contributor.Substring(0, 1),
                    imgnovisible = r.photo == null,
                    r.contributor,
                    rating = r.rating.ToString("0.0"),
                    Pagedescription = r.text
                })
            };
        }

        internal static string Day(DateTime date) => date.ToString("ddd, MMM dd", Us);

        internal static string Seats(LsTiming timing) =>
            timing == null ? "" : timing.seats + (timing.seats == 1 ? " seat left" : " seats left");

        static string Clock(string time) => TimeOnly.Parse(time).ToString("h:mm tt", System.Globalization.CultureInfo.InvariantCulture);
    }
}
