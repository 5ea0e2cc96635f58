using System.Collections.Generic;

namespace NRIApp.LocalService.Features.Models
{
    /// <summary>An online class in full, as LS_Online_Detail shows it.</summary>
    public class LS_Online_Class
    {
        public string classid { get; set; }
        public string title { get; set; }
        public List<LS_Plan> plans { get; set; } = new List<LS_Plan>();
        public List<LS_Syllabus> syllabus { get; set; } = new List<LS_Syllabus>();
        public List<LS_Timing> timings { get; set; } = new List<LS_Timing>();
    }

    public class LS_Plan
    {
        public string whatwilllearn { get; set; }
    }

    public class LS_Syllabus
    {
        public string title { get; set; }
    }

    /// <summary>A batch of a class: when it meets and the seats left.</summary>
    public class LS_Timing
    {
        public string timingid { get; set; }
        public string classdate { get; set; }
        public string classtime { get; set; }
        public string classremainingsize { get; set; }
        public string classavailtext { get; set; }
        public string amount { get; set; }
    }

    public class LS_Doubt
    {
        public string questioncontent { get; set; }
        public string answercontent { get; set; }
    }

    public class LS_Doubts_Result
    {
        public int total { get; set; }
        public List<LS_Doubt> doubts { get; set; }
    }

    /// <summary>The amounts of a class's checkout.</summary>
    public class LS_Checkout
    {
        public List<LS_OrderItem> orderitems { get; set; }
        public decimal shipping { get; set; }
        public string feelabel { get; set; }
        public decimal fee { get; set; }
        public decimal tax { get; set; }
        public decimal referral { get; set; }
        public decimal total { get; set; }
    }

    public class LS_OrderItem
    {
        public string title { get; set; }
        public string classdate { get; set; }
        public string classtime { get; set; }
        public string amount { get; set; }
    }

    /// <summary>An order of a class's batch, with the card's expiry and the billing place; the server's answer fills orderid, paid and message.</summary>
    public class LS_Order
    {
        public string classid { get; set; }
        public string timingid { get; set; }
        public string userid { get; set; }
        public string code { get; set; }
        public int expirymonth { get; set; }
        public int expiryyear { get; set; }
        public string city { get; set; }
        public string address { get; set; }
        public string orderid { get; set; }
        public bool paid { get; set; }
        public string message { get; set; }
    }
}
