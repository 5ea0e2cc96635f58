using System.Collections.Generic;
using NRIApp.Helpers;
using Xamarin.Forms;

namespace NRIApp.Events.Features.List.Models
{
    /// <summary>An event, as the listing's card shows it and as its detail page reads it.</summary>
    public class EventListResultCollection
    {
        public string Eventid { get; set; }
        public string Parenteventid { get; set; }
        public string Sessions { get; set; }
        public string Dsc { get; set; }
        public string Registration_Fee_Content { get; set; }
        public List<TimingItem> Multiple_timings { get; set; } = new List<TimingItem>();
        public List<FaqItem> Faq { get; set; }
        public List<TermItem> Terms { get; set; }
        /// <summary>A free event: the user registers instead of buying tickets.</summary>
        public bool isregister { get; set; }

        public string imageurl { get; set; }
        public string imgurl2 { get; set; }
        public bool islivestreamavail { get; set; }
        public string category { get; set; }
        public bool categoryavail { get; set; }
        public string title { get; set; }
        public string fulladdress { get; set; }
        public string formateddate { get; set; }
        public string streamingimg { get; set; }
        public string streaming { get; set; }
        public string eventmnth { get; set; }
        public string eventday { get; set; }
        public bool soldtype { get; set; }
        public string ticketcost { get; set; }
        public string btntext { get; set; }
        public bool Isbuyavail { get; set; }
        public bool issold { get; set; }

        public string mobileflag { get; set; }
        public string city { get; set; }
        public string datetime { get; set; }
        public string currency { get; set; }
    }

    /// <summary>The times an event repeats at, comma separated.</summary>
    public class TimingItem
    {
        public string Description { get; set; }
    }

    /// <summary>A question of an event's FAQ; its answer shows while the heading is open.</summary>
    public class FaqItem : BaseViewModel
    {
        private bool _detailblkvisible;

        public string Heading { get; set; }
        public string Content { get; set; }
        public bool detailblkvisible { get => _detailblkvisible; set { if (SetProperty(ref _detailblkvisible, value)) OnPropertyChanged(nameof(image)); } }
        public string image => detailblkvisible ? "uparrowGrey.png" : "downarrowGrey.png";
    }

    public class TermItem
    {
        public string term { get; set; }
    }

    public class EventListResult
    {
        public int total { get; set; }
        public List<EventListResultCollection> events { get; set; }
    }
}

namespace NRIApp.Events.Features.Detail.Models
{
    public class EventDetailResultCollection
    {
    }

    public class Geometry
    {
    }

    /// <summary>A ticket type of an event, and how many of it the user chose.</summary>
    public class EventTicketResultCollection : BaseViewModel
    {
        private string _rowwiseselecttickets = "Select";

        public string ticketid { get; set; }
        public string title { get; set; }
        public string date { get; set; }
        public string time { get; set; }
        public string Amount { get; set; }
        public decimal price { get; set; }
        /// <summary>How many tickets of this type one order may hold.</summary>
        public int attendees { get; set; }
        public string originalpricetxt { get; set; }
        public string servicechargetxt { get; set; }
        public string ticketavailtxt { get; set; }
        public bool isticketavail { get; set; }
        public Color ticketavailtxtclr => Color.FromHex("#EA445B");
        public bool isdropdownavail { get; set; }
        public bool isticketcloseavail { get; set; }
        public string ticketclosetxt { get; set; }
        public string rowwiseselecttickets { get => _rowwiseselecttickets; set => SetProperty(ref _rowwiseselecttickets, value); }
        public int Quantity { get; set; }
    }

    public class EventTicketResult
    {
        public List<EventTicketResultCollection> TicketList { get; set; }
    }

    /// <summary>An order of tickets, or a registration when it holds none; the server's answer fills orderid, paid and message.</summary>
    public class EventOrder
    {
        public string email { get; set; }
        public List<EventOrderLine> tickets { get; set; }
        public string orderid { get; set; }
        public bool paid { get; set; }
        public string message { get; set; }
    }

    public class EventOrderLine
    {
        public string ticketid { get; set; }
        public int quantity { get; set; }
    }
}

namespace NRIApp.Events.Models
{
    /// <summary>The event that a detail page shows; the same as the listing's card.</summary>
    public class EventlistModel : NRIApp.Events.Features.List.Models.EventListResultCollection
    {
    }
}
