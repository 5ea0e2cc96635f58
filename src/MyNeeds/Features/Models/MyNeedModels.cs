/*
 * Data shapes for the MyNeeds screen. They hold a user's ads grouped by area, with one card per ad
 * whose flags decide which actions it shows, plus the bodies sent and received by the MyNeeds
 * calls.
 */
using System.Collections.Generic;
using NRIApp.DayCare.Features.Post.Models;
using NRIApp.Helpers;

namespace NRIApp.MyNeeds.Features.Models
{
    public static class Keys
    {
        /// <summary>The "MyNeedsList" setting when none is saved.</summary>
        public const string defaultValue = "";
    }

    /// <summary>One of the user's ads as its card shows it, with the actions it offers; LSNeedData when the card is open.</summary>
    public class MyNeedItem : BaseViewModel
    {
        /// <summary>
        /// Backs LSNeedData, which says whether the card is open.
        /// </summary>
        private bool _lsneeddata;

        public string area { get; set; }
        public string adid { get; set; }
        public string title { get; set; }
        public string addate { get; set; }
        public string location { get; set; }
        public string adtype { get; set; }
        public string primarytag { get; set; }
        public string tag { get; set; }
        public string streetname { get; set; }
        public string responses { get; set; }
        public bool AdTitlevisible { get; set; }
        public bool sendverificationmailvisible { get; set; }
        public bool enablevisible { get; set; }
        public bool disablevisible { get; set; }
        public bool editvisible { get; set; }
        public bool renewvisible { get; set; }
        public bool upgradevisible { get; set; }
        public bool paymentvisible { get; set; }
        public bool finishlistvisible { get; set; }
        public bool nooptionvisible { get; set; }
        public DCPost daycare { get; set; }
        /// <summary>
        /// When the value changes, LSAdimg is raised as well, so the arrow flips with the card.
        /// </summary>
        public bool LSNeedData { get => _lsneeddata; set { if (SetProperty(ref _lsneeddata, value)) OnPropertyChanged(nameof(LSAdimg)); } }
        /// <summary>
        /// An open card shows the up arrow and a closed one the down arrow.
        /// </summary>
        public string LSAdimg => LSNeedData ? "uparrow.png" : "downarrow.png";
    }

    public class MyNeedsData
    {
        /// <summary>
        /// Each list holds one area's ads. MyNeedsViewModel shows both lspartial and ls under its
        /// ls section.
        /// </summary>
        public List<MyNeedItem> lspartial { get; set; }
        public List<MyNeedItem> ls { get; set; }
        public List<MyNeedItem> rm { get; set; }
        public List<MyNeedItem> rt { get; set; }
        public List<MyNeedItem> dc { get; set; }
        public List<MyNeedItem> jobs { get; set; }
    }

    public class MyNeedMessage
    {
        public string message { get; set; }
    }

    public class MyNeedRequest
    {
        /// <summary>
        /// Identifies the user the action is for and travels as the request body.
        /// </summary>
        public string userpid { get; set; }
    }
}
