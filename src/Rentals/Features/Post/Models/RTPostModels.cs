/*
 * Plain data shapes for the rentals posting flow. Most classes only wrap a list under ROW_DATA,
 * while RentalsSearchList uses ROW_DS and Googlecity uses Predictions. offerorwant alone carries
 * behaviour, sending its colour through its base class's SetProperty.
 */
using System.Collections.Generic;
using Refit;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace NRIApp.Rentals.Features.Post.Models
{
    public class RTCategoryRowData
    {
        public List<RTCategoryList> ROW_DATA { get; set; }
    }
    public class RTLocationRowData
    {
        public List<RTLocation> ROW_DATA { get; set; }
    }
    /// <summary>An offer or want type of a category ("Offering", "Wanting"); the chosen one shows in red.</summary>
    public class offerorwant : NRIApp.Helpers.BaseViewModel
    {
        /// <summary>
        /// Starts black, so a type shows black until a caller sets another colour.
        /// </summary>
        private Color _textcolor = Color.Black;

        public string type { get; set; }
        /// <summary>
        /// Writes through SetProperty rather than straight to the field, so the base view model
        /// learns of the change. type is a plain auto-property, so a change to it is signalled
        /// nowhere in this code.
        /// </summary>
        public Color textcolor { get => _textcolor; set => SetProperty(ref _textcolor, value); }
    }
    public class Googlecity
    {
        public List<Predictions> Predictions { get; set; }
    }
    public class PredictionTerm
    {
        public int Offset { get; set; }
        public string Value { get; set; }
    }
    public class PredictionMatchedSubstring
    {
        /// <summary>
        /// Length counts from Offset. Both are plain ints with no check here, so code that slices
        /// text must bound them itself.
        /// </summary>
        public int Length { get; set; }
        public int Offset { get; set; }
    }
    public class RTPackagelist
    {
        public List<RTPackages> ROW_DATA { get; set; }
    }
    public class VALUE_ADD_SERVICE
    {
        public List<VALUE_ADD_SERVICE_DATA> ROW_DATA { get; set; }
    }
    /// <summary>
    /// Holds one result string rather than a ROW_DATA list, like Login_PID_RT.
    /// </summary>
    public class Paymentsucess_RT
    {
        public string resultinformation { get; set; }
    }
    public class RTPackage_INFO
    {
        public List<RTPackages_INFO_DATA> ROW_DATA { get; set; }
    }
    public class RTPostFirst_Result
    {
        public List<RTPostFirst_Result_Data> ROW_DATA { get; set; }
    }
    public class AgentDetails_RT
    {
        public List<AgentDetails_Data_RT> ROW_DATA { get; set; }
    }
    public class Login_PID_RT
    {
        public string resultinformation { get; set; }
    }
    public class RTLCF_Result
    {
        public List<RTLCF_Result_Data> ROW_DATA { get; set; }
    }
    public class RTTop_Business
    {
        public List<RTTop_Business_Data> ROW_DATA { get; set; }
    }
    public class RentalsSearchList
    {
        /// <summary>
        /// The list is named ROW_DS here, not ROW_DATA, and total can exceed its count.
        /// </summary>
        public List<RentalsSearch> ROW_DS { get; set; }
        /// <summary>All the ads that match, of which ROW_DS is one page.</summary>
        public int total { get; set; }
    }
}
