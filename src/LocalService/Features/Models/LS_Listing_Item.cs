/*
 * Data behind the business listing: the server's row for each business, one page of rows with the
 * count of all matches, and the service types the filter offers. The bool fields beside many
 * values tell the view which parts of a row to show. A service type's check state also announces
 * its image, so the box in the view follows each toggle.
 */
using System.Collections.Generic;
using NRIApp.Helpers;

namespace NRIApp.LocalService.Features.Models
{
    /// <summary>A business row of LS_Listing, as the server gives it.</summary>
    public class LS_Listing_Item
    {
        public string bizid { get; set; }
        public string title { get; set; }
        public bool isofferavail { get; set; }
        public string offertitle { get; set; }
        public bool isratingavail { get; set; }
        public string rating { get; set; }
        public string starimg { get; set; }
        public string reviews { get; set; }
        public string levels { get; set; }
        public string streetname { get; set; }
        public bool ismilesavail { get; set; }
        public string totalmiles { get; set; }
        public bool timingavail { get; set; }
        public string timing1 { get; set; }
        public bool timing1avail { get; set; }
        public string timing2 { get; set; }
        public bool timing2avail { get; set; }
        public string timing3 { get; set; }
        public bool timing3avail { get; set; }
        public bool timingavailother { get; set; }
        public string timingother { get; set; }
        public bool ImgVisible { get; set; }
        public string thumbimgurl { get; set; }
        public bool NoimgVisible { get; set; }
        public string nobizimg { get; set; }
        public bool Isvirtualno { get; set; }
        public bool Novirtualno { get; set; }
        public string virtualno { get; set; }
    }

    public class LS_Listing_Result
    {
        /// <summary>
        /// LS_Listing_VM keeps this count and stops loading more pages once it holds that many
        /// rows.
        /// </summary>
        public int total { get; set; }
        public List<LS_Listing_Item> listings { get; set; }
    }

    /// <summary>A service type that the filter offers, with its check box.</summary>
    public class LS_Leaftype : BaseViewModel
    {
        private bool _ischecked;

        public string tagid { get; set; }
        public string tag { get; set; }

        public bool ischecked
        {
            get { return _ischecked; }
            // When SetProperty reports a change, checkimage is announced too, so the bound image
            // switches with the box.
            set { if (SetProperty(ref _ischecked, value)) OnPropertyChanged(nameof(checkimage)); }
        }

        /// <summary>
        /// This value is worked out on every read and has no field of its own, so only the
        /// ischecked setter prompts the view to read it again.
        /// </summary>
        public string checkimage => ischecked ? "CheckedGreen.png" : "CheckedGray.png";
    }
}
