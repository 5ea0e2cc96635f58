using System.Collections.Generic;
using NRIApp.DayCare.Features.Share.Models;
using NRIApp.Helpers;

namespace NRIApp.DayCare.Features.Post.Models
{
    /// <summary>A daycare category (center, home daycare, nanny) and its care types; at level 2 a care type alone.</summary>
    public class DC_CategoryList
    {
        public string categoryid { get; set; }
        public string categoryname { get; set; }
        public List<string> types { get; set; }
        public string textcolor { get; set; } = "#212121";
        /// <summary>"1" when My Needs edits a posted need.</summary>
        public string ismyneed { get; set; }
        public string isprefill { get; set; }
    }

    /// <summary>A document of PostFirst's checklist: ticked or "none", its icon and text.</summary>
    public class OptionItem : BaseViewModel
    {
        private string _tsettype = "none", _tsetvalimg = "CheckedGray.png", _tsetval = "";

        public string tsetname { get; set; }
        public string tsettype { get => _tsettype; set => SetProperty(ref _tsettype, value); }
        public string tsetvalimg { get => _tsetvalimg; set => SetProperty(ref _tsetvalimg, value); }
        public string tsetval { get => _tsetval; set => SetProperty(ref _tsetval, value); }
    }

    /// <summary>The daycare ad being posted, step by step.</summary>
    public class DCPost
    {
        /// <summary>The order of an ad posted before (paying it again from My Needs); none for a new ad.</summary>
        public string orderid { get; set; }
        public string categoryid { get; set; }
        public string categoryname { get; set; }
        public string caretype { get; set; }
        public string childrenprice { get; set; }
        public string toddlerprice { get; set; }
        public string infantprice { get; set; }
        public bool meals { get; set; }
        public bool homevisit { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public string placename { get; set; }
        public servicelocation servicelocation { get; set; }
    }

    /// <summary>The package an ad of a category in a city is posted with.</summary>
    public class DCpackage
    {
        public string packageid { get; set; }
        public string packagename { get; set; }
        public int validity { get; set; }
        public decimal amount { get; set; }
    }

    /// <summary>A form field as Payment_dc binds it: an entered value or a chosen text.</summary>
    public class FormField : BaseViewModel
    {
        private string _value, _text;

        public string value { get => _value; set => SetProperty(ref _value, value); }
        public string text { get => _text; set => SetProperty(ref _text, value); }
    }
}

namespace NRIApp.DayCare.Features.Share.Models
{
    /// <summary>Where the provider offers the service.</summary>
    public class servicelocation
    {
        public double bookinglatitude { get; set; }
        public double bookinglongitude { get; set; }
        public string placename { get; set; }
    }
}
