using System.Globalization;

namespace Api
{
    public class Rental
    {
        public string adid { get; set; }
        public string title { get; set; }
        public string cityurl { get; set; }
        public string street { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
        public string adtype { get; set; }
        public string property { get; set; }
        public int sqft { get; set; }
        public int rooms { get; set; }
        public int baths { get; set; }
        public int rent { get; set; }
        public string pricemode { get; set; }
        public DateTime postedon { get; set; }
        public DateTime availablefrom { get; set; }
        public string contactname { get; set; }
        public string description { get; set; }
        public List<string> amenities { get; set; }
        public List<string> utilities { get; set; }
        public string image { get; set; }
        /// <summary>The responses sent to the ad, kept in memory.</summary>
        public List<RentalResponse> responses { get; set; } = new List<RentalResponse>();
    }

    public class RentalResponse
    {
        public string contactname { get; set; }
        public string email { get; set; }
        public string rent { get; set; }
        public string countrycode { get; set; }
        public string phone { get; set; }
        public string movein { get; set; }
        public string message { get; set; }
        public bool allowcontact { get; set; }
    }

    public class RentalCategory
    {
        public string categoryid { get; set; }
        public string category { get; set; }
        public List<string> types { get; set; }
    }

    /// <summary>A rental ad as the app posts it, before its mobile is verified.</summary>
    public class RentalPost
    {
        public string categoryid { get; set; }
        public string property { get; set; }
        public string adtype { get; set; }
        public int ExpRent { get; set; }
        public string pricemode { get; set; }
        public DateTime availablefrom { get; set; }
        /// <summary>The rooms.</summary>
        public int countflag { get; set; }
        public int baths { get; set; }
        public int sqft { get; set; }
        public string street { get; set; }
        public string cityurl { get; set; }
        public string contactname { get; set; }
        public string email { get; set; }
        public string countrycode { get; set; }
        public string mobile { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string otp { get; set; }
    }

    /// <summary>
    /// Rentals: the ads of a city, one ad in full, the responses sent to an ad, and new ads,
    /// which join the city's ads once the code sent to their mobile comes back.
    /// </summary>
    public static class Rentals
    {
        const int PageSize = 3;
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        public static void MapRentals(this WebApplication app, Seed seed)
        {
            app.MapGet("/rentals", (string cityurl, int? page, string sort, string type, string keyword) =>
            {
                var city = seed.cities.FirstOrDefault(c => c.cityurl == cityurl);
                if (city == null)
                    return Results.NotFound();
                var found = seed.rentals.Where(r => r.cityurl == cityurl)
                    .Where(r => string.IsNullOrEmpty(type) || r.property.Equals(type, StringComparison.OrdinalIgnoreCase))
                    .Where(r => string.IsNullOrWhiteSpace(keyword) || new[] { r.title, r.street, r.property }.Any(t => t.Contains(keyword.Trim(), StringComparison.OrdinalIgnoreCase)));
                found = sort switch
                {
                    "rentasc" => found.OrderBy(r => r.rent),
                    "rentdesc" => found.OrderByDescending(r => r.rent),
                    _ => found.OrderByDescending(r => r.postedon)
                };
                var all = found.ToList();
                int number = Math.Max(page ?? 1, 1);
                return Results.Ok(new
                {
                    total = all.Count,
                    ROW_DS = all.Skip((number - 1) * PageSize).Take(PageSize).Select(r => Card(r, city))
                });
            });

            app.MapGet("/rentals/{adid}", (string adid) =>
            {
                var r = seed.rentals.FirstOrDefault(x => x.adid == adid);
                if (r == null)
                    return Results.NotFound();
                return Results.Ok(new
                {
                    r.adid,
                    Title = r.title,
                    streetname = r.street,
                    price1 = Price(r.rent),
                    Pricemode = r.pricemode,
                    Adtype = r.adtype,
                    Primarycategoryvalue = r.property,
                    areamin = r.sqft.ToString(),
                    noofrooms = Count(r.rooms, "Room"),
                    noofbaths = Count(r.baths, "Bath"),
                    availablefrm = r.availablefrom.ToString("MMM dd, yyyy", Us),
                    r.description,
                    r.contactname,
                    amenities = r.amenities.Select(a => new { category = a }),
                    utilities = r.utilities.Select(u => new { category = u }),
                    responsecount = r.responses.Count
                });
            });

            app.MapPost("/rentals/{adid}/responses", (string adid, RentalResponse response) =>
            {
                var r = seed.rentals.FirstOrDefault(x => x.adid == adid);
                if (r == null)
                    return Results.NotFound();
                if (new[] { response.contactname, response.email, response.phone, response.message }.Any(string.IsNullOrWhiteSpace))
                    return Results.BadRequest("name, email, phone and message are needed");
                r.responses.Add(response);
                app.Logger.LogInformation("Rental {adid}: response from {email}", adid, response.email);
                return Results.Ok(new { responsecount = r.responses.Count });
            });

            app.MapGet("/rentals/categories", () => new { ROW_DATA = seed.rentalcategories });

            var pending = new Pending<RentalPost>(app.Services.GetRequiredService<Sms>(), "R");
            app.MapPost("/rentals/posts", (RentalPost post) =>
            {
                if (!seed.rentalcategories.Any(c => c.categoryid == post.categoryid) || !seed.cities.Any(c => c.cityurl == post.cityurl))
                    return Results.NotFound();
                if (post.ExpRent <= 0 || new[] { post.street, post.contactname, post.email, post.mobile, post.title, post.description }.Any(string.IsNullOrWhiteSpace))
                    return Results.BadRequest("rent, address, contact, title and description are needed");
                return Results.Ok(new { ROW_DATA = new[] { new { pinno = pending.Add(post, post.countrycode + post.mobile) } } });
            });

            app.MapPost("/rentals/posts/{pinno}/verify", (string pinno, RentalPost code) =>
            {
                var post = pending.Verify(pinno, code.otp);
                if (post == null)
                    return Results.BadRequest("wrong code");
                var city = seed.cities.First(c => c.cityurl == post.cityurl);
                var rental = new Rental
                {
                    adid = (5000 + seed.rentals.Count + 1).ToString(),
                    title = post.title,
                    cityurl = post.cityurl,
                    street = post.street,
                    lat = city.lat,
                    lng = city.lng,
                    adtype = post.adtype,
                    property = post.property,
                    sqft = post.sqft,
                    rooms = post.countflag,
                    baths = post.baths,
                    rent = post.ExpRent,
                    pricemode = post.pricemode,
                    postedon = DateTime.Now,
                    availablefrom = post.availablefrom,
                    contactname = post.contactname,
                    description = post.description,
                    amenities = new List<string>(),
                    utilities = new List<string>()
                };
                lock (seed.rentals) seed.rentals.Add(rental);
                app.Logger.LogInformation("Rental {adid} posted by {email}", rental.adid, post.email);
                return Results.Ok(new { rental.adid });
            });
            pending.MapResend(app, "/rentals/posts");
        }

        static string Price(int rent) => rent.ToString("C0", Us);

        static string Count(int n, string what) => n + " " + what + (n == 1 ? "" : "s");

        /// <summary>An ad as the listing's card shows it.</summary>
        static object Card(Rental r, City city)
        {
            int days = (int)(DateTime.Today - r.postedon.Date).TotalDays;
            bool later = r.availablefrom.Date > DateTime.Today;
            return new
            {
                r.adid,
                Title = r.title,
                addressvisible = !string.IsNullOrEmpty(r.street),
                streetname = r.street,
                Adtype = r.adtype,
                Primarycategoryvalue = r.property,
                areamin = r.sqft.ToString(),
                postedago = days <= 0 ? "Today" : days == 1 ? "1 day ago" : days + " days ago",
                parkingvisible = r.rooms > 0,
                noofrooms = Count(r.rooms, "Room"),
                noofbaths = Count(r.baths, "Bath"),
                r.contactname,
                distVisible = true,
                distancedata = LocalService.Miles(city.lat, city.lng, r.lat, r.lng).ToString("0.0") + " mi",
                availablefromtext = later ? "Available from" : "Available now",
                availablefrm = later ? r.availablefrom.ToString("MMM dd", Us) : "",
                thumburlvisible = !string.IsNullOrEmpty(r.image),
                Thumbimgurl = r.image,
                price1 = Price(r.rent),
                Pricemode = r.pricemode
            };
        }
    }
}
