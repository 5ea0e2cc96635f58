using System.Collections.Generic;

namespace NRIApp.LocalService.Features.Models
{
    /// <summary>A business in full, as LS_Detail shows it.</summary>
    public class LS_Business_Detail
    {
        public string bizid { get; set; }
        public string title { get; set; }
        public string street { get; set; }
        public string phone { get; set; }
        public string rating { get; set; }
        public string hours { get; set; }
        public string shareurl { get; set; }
        /// <summary>The info rows: one per sub-service, each saying whether the business is claimed.</summary>
        public List<CL_Search_GetBusinessDetailsBiz> rows { get; set; } = new List<CL_Search_GetBusinessDetailsBiz>();
        public List<LS_OnlineClass> classes { get; set; } = new List<LS_OnlineClass>();
        public List<LS_Photo> photos { get; set; } = new List<LS_Photo>();
        public List<CL_Search_VideoData> videos { get; set; } = new List<CL_Search_VideoData>();
        public List<string> audios { get; set; } = new List<string>();
        public List<LS_Review> reviewlist { get; set; } = new List<LS_Review>();
    }

    public class CL_Search_GetBusinessDetailsBiz
    {
        public string BusinessID { get; set; }
        public string Title { get; set; }
        /// <summary>1 when the business is listed by an owner; with Flag 2 the owner has claimed it.</summary>
        public int Billing { get; set; }
        public int Flag { get; set; }
        public string Submenu { get; set; }
        public string Originalprice { get; set; }
        public bool OriginalpriceVisible { get; set; }
    }

    /// <summary>An online class of a business with its next batch, as LS_Detail's card and Onlineclasses' row show it.</summary>
    public class LS_OnlineClass
    {
        public string classid { get; set; }
        /// <summary>The next batch with a seat left; null when none is open.</summary>
        public string timingid { get; set; }
        public string sizeallowed { get; set; }
        public string classexperience { get; set; }
        public string age { get; set; }
        public string languages { get; set; }
        public string classdate { get; set; }
        public string classtime { get; set; }
        public string amount { get; set; }
        public string seatsleft { get; set; }
        public string classmastertitle { get; set; }
        public string instructorname { get; set; }
        public string classmode { get; set; }
        public string sizeallowtxt { get; set; }
        public string classlevels { get; set; }
        public string avgage { get; set; }
        public string classlength { get; set; }
        public string ptag { get; set; }
        public string batchdate { get; set; }
        public string batchtime { get; set; }
        public string finalamount { get; set; }
        public string batchseatsleft { get; set; }
        public bool isbatchavail { get; set; }
    }

    public class LS_Photo
    {
        public string thumburl { get; set; }
    }

    public class CL_Search_VideoData
    {
        public string videoimgurl { get; set; }
        public string videourl { get; set; }
    }

    public class LS_Review
    {
        public string photourl { get; set; }
        public bool imgvisible { get; set; }
        public string imgtext { get; set; }
        public bool imgnovisible { get; set; }
        public string contributor { get; set; }
        public string rating { get; set; }
        public string Pagedescription { get; set; }
    }

    /// <summary>The file that LS_Detail hands to an upload page, and what it knows of the business's media.</summary>
    public class DataFile
    {
        public int VID_Count { get; set; }
        public bool Vopened { get; set; }
        public bool Popened { get; set; }
        public string videoname { get; set; }
        public string FileName { get; set; }
        public string medianame { get; set; }
        public string Photoname { get; set; }
    }

    /// <summary>Who writes to a business (a claim, a message) and what they say.</summary>
    public class LS_Contact
    {
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string message { get; set; }
    }
}
