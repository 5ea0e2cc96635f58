using System;
using System.Collections.Generic;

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

    /// <summary>A rental category and the offer or want types an ad of it may have.</summary>
    public class RTCategoryList
    {
        public string categoryid { get; set; }
        public string category { get; set; }
        public List<string> types { get; set; }
    }

    /// <summary>The answer to a posted ad: the pin under which it waits for the code sent to the mobile.</summary>
    public class RTLCF_Result_Data
    {
        public string pinno { get; set; }
    }

    /// <summary>
    /// A rental ad being posted, filled step by step: its category and offer or want type, the
    /// details, the title and description; the code sent to the mobile and the new mobile when
    /// it changes.
    /// </summary>
    public class RTResponse
    {
        public string categoryid { get; set; }
        public string property { get; set; }
        public string adtype { get; set; }
        public int ExpRent { get; set; }
        public string pricemode { get; set; }
        public DateTime availablefrom { get; set; }
        /// <summary>How many rooms the rental has.</summary>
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
        /// <summary>"1" once the description step was passed.</summary>
        public string ispostdesc { get; set; }
        /// <summary>1 when the code verifies a response rather than a posted ad.</summary>
        public int isResponseotp { get; set; }
        public string otp { get; set; }
    }

    // Rows of the posting flow's replies that no screen reads.
    public class RTLocation { }
    public class Predictions { }
    public class RTPackages { }
    public class VALUE_ADD_SERVICE_DATA { }
    public class RTPackages_INFO_DATA { }
    public class RTPostFirst_Result_Data { }
    public class AgentDetails_Data_RT { }
    public class RTTop_Business_Data { }
}
