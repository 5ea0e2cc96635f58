namespace NRIApp.Rentals.Features.Post.Models
{
    /// <summary>A rental ad as the listing's card shows it.</summary>
    public class RentalsSearch
    {
        public string adid { get; set; }
        public string Title { get; set; }
        public bool addressvisible { get; set; }
        public string streetname { get; set; }
        public string Adtype { get; set; }
        public string Primarycategoryvalue { get; set; }
        public string areamin { get; set; }
        public string postedago { get; set; }
        public bool parkingvisible { get; set; }
        public string noofrooms { get; set; }
        public string noofbaths { get; set; }
        public string contactname { get; set; }
        public bool distVisible { get; set; }
        public string distancedata { get; set; }
        public string availablefromtext { get; set; }
        public string availablefrm { get; set; }
        public bool thumburlvisible { get; set; }
        public string Thumbimgurl { get; set; }
        public string price1 { get; set; }
        public string Pricemode { get; set; }
    }

    // Rows of the posting flow's replies; the rentals screens read none of their fields.
    public class RTCategoryList { }
    public class RTLocation { }
    public class Predictions { }
    public class RTPackages { }
    public class VALUE_ADD_SERVICE_DATA { }
    public class RTPackages_INFO_DATA { }
    public class RTPostFirst_Result_Data { }
    public class AgentDetails_Data_RT { }
    public class RTLCF_Result_Data { }
    public class RTTop_Business_Data { }
}
