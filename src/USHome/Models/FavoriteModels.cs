/*
 * Data shapes for the favorites response. FavoriteGroups holds one list of FavoriteItem per group,
 * and each item carries the fields its card shows. MenuProperties carries only the user id.
 */
using System.Collections.Generic;
using NRIApp.Events.Features.List.Models;

namespace NRIApp.USHome.Models
{
    /// <summary>A saved item as its group's card shows it.</summary>
    public class FavoriteItem
    {
        /// <summary>
        /// group and itemid together identify an item in IFavoritesApi.Remove's
        /// /favorites/{group}/{itemid} route.
        /// </summary>
        public string group { get; set; }
        public string itemid { get; set; }
        public string title { get; set; }
        public string crdate { get; set; }
        public string citystatecode { get; set; }
        public string tag { get; set; }
        public string mode { get; set; }
        public string modulename { get; set; }
        public string roomtype { get; set; }
        public string evtdate { get; set; }
        public string orgname { get; set; }
        public EventListResultCollection eventdetail { get; set; }
    }

    /// <summary>
    /// One list per group, returned as a whole by IFavoritesApi.GetFavorites.
    /// </summary>
    public class FavoriteGroups
    {
        public List<FavoriteItem> ls { get; set; }
        public List<FavoriteItem> training { get; set; }
        public List<FavoriteItem> rm { get; set; }
        public List<FavoriteItem> rt { get; set; }
        public List<FavoriteItem> ev { get; set; }
    }

    /// <summary>The signed-in user, as the menu knows them.</summary>
    public class MenuProperties
    {
        public string userid { get; set; }
    }
}
