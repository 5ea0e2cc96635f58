/*
 * Gives the shapes of the daycare API's JSON. These are a listing page with its total, each
 * provider row with numbered label and visibility pairs, and a provider in full for the detail
 * page with its reviews. There are also the small request and reply bodies used for shortlisting,
 * hiding featured rows and commenting.
 */
using System.Collections.Generic;

namespace NRIApp.DayCare.Features.List.Models
{
    public class DaycarePage
    {
        /// <summary>
        /// total counts every match, not just this page. The list view model keeps asking for pages
        /// while its rows are fewer than this.
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// One page of rows, added in order to the end of the scrolling collection.
        /// </summary>
        public List<DaycareItem> listings { get; set; }
    }

    /// <summary>A provider's row: capacities (days, hours, price, children), offerings, address and distance.</summary>
    public class DaycareItem
    {
        /// <summary>
        /// Id is what opening a row passes to CareDetailViewModel, which loads the full provider by
        /// it.
        /// </summary>
        public string Id { get; set; }
        public string AgencyName { get; set; }
        public bool mapIconVisible { get; set; }
        public bool ContainerLabel3Visible { get; set; }
        /// <summary>A featured provider, which the user may hide.</summary>
        public bool refreshSimilarJob { get; set; }
        /// <summary>
        /// Labels and flags pair by number, so CapacityLabel2 goes with CapacityLabelVisible2.
        /// Nothing in this class keeps a pair in step; each value comes from the server's JSON.
        /// </summary>
        public string CapacityLabel1 { get; set; }
        public string CapacityLabel2 { get; set; }
        public string CapacityLabel3 { get; set; }
        public string CapacityLabel4 { get; set; }
        public bool CapacityLabelVisible1 { get; set; }
        public bool CapacityLabelVisible2 { get; set; }
        public bool CapacityLabelVisible3 { get; set; }
        public bool CapacityLabelVisible4 { get; set; }
        /// <summary>
        /// The row holds up to ten offerings, one per InnovationLabelN, each with its
        /// InnovationLabelVisibleN flag of the same number.
        /// </summary>
        public string InnovationLabel1 { get; set; }
        public string InnovationLabel2 { get; set; }
        public string InnovationLabel3 { get; set; }
        public string InnovationLabel4 { get; set; }
        public string InnovationLabel5 { get; set; }
        public string InnovationLabel6 { get; set; }
        public string InnovationLabel7 { get; set; }
        public string InnovationLabel8 { get; set; }
        public string InnovationLabel9 { get; set; }
        public string InnovationLabel10 { get; set; }
        public bool InnovationLabelVisible1 { get; set; }
        public bool InnovationLabelVisible2 { get; set; }
        public bool InnovationLabelVisible3 { get; set; }
        public bool InnovationLabelVisible4 { get; set; }
        public bool InnovationLabelVisible5 { get; set; }
        public bool InnovationLabelVisible6 { get; set; }
        public bool InnovationLabelVisible7 { get; set; }
        public bool InnovationLabelVisible8 { get; set; }
        public bool InnovationLabelVisible9 { get; set; }
        public bool InnovationLabelVisible10 { get; set; }
        public string ContainerLabel3 { get; set; }
        public string ContainerLabel4 { get; set; }
        public string ContainerLabel5 { get; set; }
        public bool ContainerLabel5Visible { get; set; }
    }

    /// <summary>A provider in full, as CareDetail shows it.</summary>
    public class CareDetailModel
    {
        public string id { get; set; }
        public string CompanyName { get; set; }
        public string Image { get; set; }
        public string About { get; set; }
        public string Availability { get; set; }
        public string Experience { get; set; }
        public string ServicesOffered { get; set; }
        public string mapurl { get; set; }
        /// <summary>
        /// Feeds the detail page's monthly message. For example, 3 gives "3 parents enquired about
        /// &lt;name&gt; this month".
        /// </summary>
        public int enquiries { get; set; }
        /// <summary>
        /// The detail page shows only the first two slots until the user asks for all of them, and
        /// counts this list for its heading.
        /// </summary>
        public List<string> slots { get; set; }
        public List<string> timings { get; set; }
        public List<string> availabletimings { get; set; }
        public List<string> agegroups { get; set; }
        /// <summary>
        /// Joined with ", " into the share message, for example "&lt;name&gt; speaks English,
        /// Hindi".
        /// </summary>
        public List<string> languages { get; set; }
        public List<string> serviceareas { get; set; }
        public List<string> portfolio { get; set; }
        public List<string> additionalservices { get; set; }
        public List<string> virtualoptions { get; set; }
        public List<string> servicetags { get; set; }
        public List<string> photos { get; set; }
        public List<string> videos { get; set; }
        /// <summary>Five star images each: overall, work, value for money, customer service.</summary>
        public List<string> customerstars { get; set; }
        public List<string> workstars { get; set; }
        public List<string> valuestars { get; set; }
        public List<string> customersubstars { get; set; }
        public List<CareReview> reviews { get; set; }
    }

    public class CareReview
    {
        /// <summary>
        /// Identifies the review when a comment is posted on it.
        /// </summary>
        public string reviewid { get; set; }
        public string contributor { get; set; }
        public string photourl { get; set; }
        public bool imgvisible { get; set; }
        public bool imgnovisible { get; set; }
        public string imgtext { get; set; }
        public string postedago { get; set; }
        /// <summary>
        /// rating is text and goes into the share message as sent, for example "&lt;contributor&gt;
        /// rated 4: &lt;description&gt;".
        /// </summary>
        public string rating { get; set; }
        public string description { get; set; }
    }

    public class DaycareUserRequest
    {
        /// <summary>
        /// userpid carries Commonsettings.UserPid. comment is set only when commenting on a review;
        /// shortlisting and hiding send the id alone.
        /// </summary>
        public string userpid { get; set; }
        public string comment { get; set; }
    }

    public class ShortlistResult
    {
        /// <summary>
        /// The shortlist reply: true when the provider is now on the user's shortlist, false when
        /// it is off.
        /// </summary>
        public bool shortlisted { get; set; }
    }
}
