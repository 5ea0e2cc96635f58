using NRIApp.Helpers;

namespace NRIApp.LocalJobs.Features.Posting.Models
{
    /// <summary>A job ad being posted, as Jobdetails fills it; the server's answer gives its adid.</summary>
    public class JobAd
    {
        public string adid { get; set; }
        public string userid { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string cityurl { get; set; }
        public bool fresher { get; set; }
        public int minexp { get; set; }
        public int maxexp { get; set; }
        public int minsal { get; set; }
        public int maxsal { get; set; }
        public string salmode { get; set; }
        public bool negotiable { get; set; }
        public string employmenttype { get; set; }
    }

    public class JobCity
    {
        public string cityurl { get; set; }
        public string fullcity { get; set; }
    }

    /// <summary>A row of a pick list (salary mode, days, package) that shows a check when chosen.</summary>
    public class JobChoice : BaseViewModel
    {
        private bool _selected;

        public bool selected { get => _selected; set { if (SetProperty(ref _selected, value)) OnPropertyChanged(nameof(checkimage)); } }
        public string checkimage => selected ? "CheckedGreen.png" : "CheckedGray.png";
        public string salmode { get; set; }
        public int days { get; set; }
        public decimal cost { get; set; }
        public string daycount => days + " days - " + cost.ToString("C0");
        public string packageid { get; set; }
        public string name { get; set; }
        public int resumes { get; set; }
        public decimal price { get; set; }
        public string packagetext => name + ": " + resumes + " resumes - " + price.ToString("C0");
    }

    /// <summary>
    /// What goes to the cart: a job ad's paid add-ons (an extra city for some days, a resume
    /// package), or a daycare ad with its package and coupon.
    /// </summary>
    public class JobPaymentdetails
    {
        public string userid { get; set; }
        public string cityurl { get; set; }
        public int days { get; set; }
        public string packageid { get; set; }
        public string couponcode { get; set; }
        public NRIApp.DayCare.Features.Post.Models.DCPost daycare { get; set; }
    }

    public class JobPayment
    {
        public string orderid { get; set; }
        public bool paid { get; set; }
        public string message { get; set; }
    }
}
