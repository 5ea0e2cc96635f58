using System.Collections.Generic;

namespace NRIApp.Roommates.Features.List.Models
{
    /// <summary>One roommate ad in full, as DetailRMList shows it.</summary>
    public class RMDetail
    {
        public string adid { get; set; }
        public string Title { get; set; }
        public string streetname { get; set; }
        public string price1 { get; set; }
        public string Pricemode { get; set; }
        public string movein { get; set; }
        public string description { get; set; }
        public string contactname { get; set; }
        /// <summary>Who and how long: preferred gender, stay period, accommodates, attached bath.</summary>
        public List<RMFeature> details { get; set; }
        public List<RMFeature> amenities { get; set; }
        public int responsecount { get; set; }
    }

    public class RMFeature
    {
        public string category { get; set; }
    }

    /// <summary>A reason for reporting an ad, as the report page lists it.</summary>
    public class RMReportReason
    {
        public string reportlist { get; set; }
    }

    /// <summary>A response to a roommate ad, or a report of it (reason, email, message, phone).</summary>
    public class RMContact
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
}
