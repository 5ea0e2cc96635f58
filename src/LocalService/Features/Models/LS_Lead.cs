namespace NRIApp.LocalService.Features.Models
{
    /// <summary>A request for a response from a business: who asks, how to reach them, what they ask.</summary>
    public class LS_RESP_FORM
    {
        public string bizid { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string countrycode { get; set; }
        public string mobile { get; set; }
        public string message { get; set; }
    }

    /// <summary>A request for a quote on one of the business's sub-services.</summary>
    public class LS_LEAD_FORM : LS_RESP_FORM
    {
        public string subservice { get; set; }
    }

    /// <summary>An enquiry waiting for its code (pinno), and what checks it: the business, the mobile, the code.</summary>
    public class LS_Lead_Code
    {
        public string pinno { get; set; }
        public string bizid { get; set; }
        public string mobile { get; set; }
        public string otp { get; set; }
    }
}
