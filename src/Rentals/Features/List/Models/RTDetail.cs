using System.Collections.Generic;

namespace NRIApp.Rentals.Features.List.Models
{
    /// <summary>One rental ad in full, as DetailRentalList shows it.</summary>
    public class RTDetail
    {
        public string adid { get; set; }
        public string Title { get; set; }
        public string streetname { get; set; }
        public string price1 { get; set; }
        public string Pricemode { get; set; }
        public string Adtype { get; set; }
        public string Primarycategoryvalue { get; set; }
        public string areamin { get; set; }
        public string noofrooms { get; set; }
        public string noofbaths { get; set; }
        public string availablefrm { get; set; }
        public string description { get; set; }
        public string contactname { get; set; }
        public List<RTFeature> amenities { get; set; }
        public List<RTFeature> utilities { get; set; }
        public int responsecount { get; set; }
    }

    /// <summary>An amenity or a utility that comes with the rental.</summary>
    public class RTFeature
    {
        public string category { get; set; }
    }

    /// <summary>A response to a rental ad, as the contact form sends it.</summary>
    public class RTContact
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

    public class RTContactResult
    {
        public int responsecount { get; set; }
    }
}
