using System;
using System.Collections.Generic;

namespace NRIApp.Roommates.Features.Post.Models
{
    /// <summary>A roommate ad category, the offer or want types an ad of it may have, and whether it is posted from My Needs.</summary>
    public class CategoryList
    {
        public string categoryid { get; set; }
        public string category { get; set; }
        public List<string> types { get; set; }
        public int ismyneed { get; set; }
    }

    /// <summary>
    /// A roommate ad being posted, filled step by step: its category and offer or want type,
    /// lcf's choices, then its title and description; agentid is the signed-in user who posts it.
    /// </summary>
    public class Postfirst
    {
        public string categoryid { get; set; }
        public string category { get; set; }
        public string adtype { get; set; }
        public int ismyneed { get; set; }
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

    /// <summary>The answer to a posting step: the ad's id.</summary>
    public class PostFirst_Result_Data
    {
        public int adid { get; set; }
    }

    /// <summary>The pick lists of lcf's popups, as the server gives them.</summary>
    public class LcfLists
    {
        public List<string> rents { get; set; }
        public List<string> pricemodes { get; set; }
        public List<string> stayperiods { get; set; }
        public List<string> accommodates { get; set; }
        public List<string> bathtypes { get; set; }
    }

    public class Pkgsucess
    {
        public string resultinformation { get; set; }
    }

    // Rows of the posting flow's replies that no screen reads.
    public class AgentDetails_Data { }
    public class LCF_Result_Data { }
    public class Location { }
    public class Packages_INFO_DATA { }
    public class Packages { }
    public class Predictions { }
}
