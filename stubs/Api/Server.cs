// Stand-in for the app's backend server (not in this repository): an ASP.NET Core minimal API
// that keeps its data in memory, loaded at start from seed.json. One file per area maps that
// area's endpoints.
using System.Text.Json;

namespace Api
{
    public static class Server
    {
        /// <summary>Starts the server on the given address (port 0 takes a free one) and returns it running.</summary>
        public static WebApplication Start(string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            // Videos of up to 30 MB are uploaded.
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.Limits.MaxRequestBodySize = 32 * 1024 * 1024);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Api", LogLevel.Information);
            // app.Logger logs under the entry program's name, which is the host's when it starts the server.
            builder.Logging.AddFilter(builder.Environment.ApplicationName, LogLevel.Information);
            builder.Services.AddSingleton<Sms>();
            var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            builder.Services.AddSingleton(seed);
            var app = builder.Build();
            app.MapAccount(seed);
            app.MapLocalService(seed);
            app.MapOnlineClasses(seed);
            app.MapPayments(seed);
            app.MapRentals(seed);
            app.MapRoommates(seed);
            app.MapEvents(seed);
            app.MapLocalJobs(seed);
            app.MapDayCare(seed);
            app.MapMyNeeds(seed);
            app.MapFavorites(seed);
            app.Start();
            return app;
        }

        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "http://127.0.0.1:5000").WaitForShutdown();
        }
    }

    /// <summary>Everything the server holds, as seed.json gives it.</summary>
    public class Seed
    {
        public List<User> users { get; set; }
        public List<ReferralCode> referralcodes { get; set; }
        public List<City> cities { get; set; }
        public List<LsCategory> lscategories { get; set; }
        public List<LsServiceType> lsservicetypes { get; set; }
        public List<LsBusiness> lsbusinesses { get; set; }
        public List<Rental> rentals { get; set; }
        public List<RentalCategory> rentalcategories { get; set; }
        public List<Roommate> roommates { get; set; }
        public List<string> reportreasons { get; set; }
        public List<RoommateCategory> roommatecategories { get; set; }
        public LcfLists lcflists { get; set; }
        public List<Event> events { get; set; }
        public List<Resume> resumes { get; set; }
        public List<JobAd> jobads { get; set; } = new List<JobAd>();
        public List<string> salarymodes { get; set; }
        public List<DayCost> daycosts { get; set; }
        public List<ResumePackage> resumepackages { get; set; }
        public List<Company> companies { get; set; }
        public List<string> jobreportreasons { get; set; }
        public List<DaycareCategory> daycarecategories { get; set; }
        public List<DaycareProvider> daycares { get; set; }
        public List<DaycarePackage> daycarepackages { get; set; }
        public List<DaycareCoupon> daycarecoupons { get; set; }
        /// <summary>The daycare ads posted to the cart, kept in memory.</summary>
        public List<DaycareAdPost> daycareorders { get; set; } = new List<DaycareAdPost>();
        public List<MyAd> myneeds { get; set; }
        public List<LsPrimePackage> lsprimepackages { get; set; }
        public List<Favorite> favorites { get; set; }
    }

    public class City
    {
        public string cityurl { get; set; }
        public string city { get; set; }
        public string statecode { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
