using System.Globalization;

namespace Api
{
    /// <summary>An item a user saved: a business (ls), a job (training), a roommate ad (rm), a rental (rt) or an event (ev).</summary>
    public class Favorite
    {
        public string userid { get; set; }
        public string group { get; set; }
        public string itemid { get; set; }
        public DateTime saved { get; set; }
    }

    /// <summary>Favorites: a user's saved items in five groups, each shown from the item it points at; removing one.</summary>
    public static class Favorites
    {
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        public static void MapFavorites(this WebApplication app, Seed seed)
        {
            app.MapGet("/favorites", (string userpid) =>
            {
                var mine = seed.favorites.Where(f => f.userid == userpid).OrderByDescending(f => f.saved).ToList();
                IEnumerable<object> Of(string group) => mine.Where(f => f.group == group).Select(f => Card(seed, f)).Where(c => c != null);
                return new { ls = Of("ls"), training = Of("training"), rm = Of("rm"), rt = Of("rt"), ev = Of("ev") };
            });

            app.MapDelete("/favorites/{group}/{itemid}", (string group, string itemid, string userpid) =>
            {
                lock (seed.favorites)
                    return seed.favorites.RemoveAll(f => f.userid == userpid && f.group == group && f.itemid == itemid) > 0 ? Results.Ok() : Results.NotFound();
            });
        }

        static string City(Seed seed, string cityurl) =>
            seed.cities.FirstOrDefault(c => c.cityurl == cityurl) is City c ? c.city + ", " + c.statecode : cityurl;

        /// <summary>A saved item's card; none when the item is gone.</summary>
        static object Card(Seed seed, Favorite f)
        {
            string crdate = f.saved.ToString("MMM dd, yyyy", Us);
            switch (f.group)
            {
                case "ls":
                    var b = seed.lsbusinesses.FirstOrDefault(x => x.bizid == f.itemid);
                    return b == null ? null : new { f.group, f.itemid, b.title, crdate, citystatecode = City(seed, b.cityurl), tag = seed.lscategories.FirstOrDefault(c => c.primarytagid == b.primarytagid)?.primarytag };
                case "training":
                    var j = seed.jobads.FirstOrDefault(x => x.adid == f.itemid);
                    return j == null ? null : new { f.group, f.itemid, j.title, mode = j.employmenttype, modulename = j.company };
                case "rm":
                    var r = seed.roommates.FirstOrDefault(x => x.adid == f.itemid);
                    return r == null ? null : new { f.group, f.itemid, r.title, crdate, citystatecode = City(seed, r.cityurl), roomtype = r.stayperiod };
                case "rt":
                    var t = seed.rentals.FirstOrDefault(x => x.adid == f.itemid);
                    return t == null ? null : new { f.group, f.itemid, t.title, crdate, citystatecode = City(seed, t.cityurl), roomtype = t.property };
                default:
                    var e = seed.events.FirstOrDefault(x => x.eventid == f.itemid);
                    return e == null ? null : new { f.group, f.itemid, e.title, evtdate = e.date.ToString("MMM dd, yyyy", Us), citystatecode = e.venue, orgname = e.category, eventdetail = Events.Card(seed, e) };
            }
        }
    }
}
