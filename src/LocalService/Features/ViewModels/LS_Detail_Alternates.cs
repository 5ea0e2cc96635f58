// What LS_Detail's two other constructors need: the attribute detail of a post being edited, and
// a marketplace product's detail. Nothing in the app opens either of them yet.
using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.Model.CommonModels;
using Xamarin.Forms;

namespace NRIApp.Model.CommonModels
{
    public class Attributes
    {
    }

    public class AttributeValues
    {
    }
}

namespace NRIApp.ViewModels.Account
{
    /// <summary>The attributes of a post being viewed or edited.</summary>
    public class DetailPageViewModel : BaseViewModel
    {
        /// <summary>Raised when every attribute is filled in and the post can be saved.</summary>
        public System.EventHandler AllOk;

        public DetailPageViewModel(List<Attributes> attributes, string vendorid, AttributeValues values, string title, bool isEditPost, string typeCategory, string editUrl, string TabType, bool IsEdit, string VendorId)
        {
            Title = title;
        }

        public string Title { get; }
    }
}

namespace NRIApp.Features.Views.Common
{
    /// <summary>State the app's pages share: whether a post is being edited.</summary>
    public static class MainPage
    {
        public static bool SetEditPostFlag { get; set; }
    }
}

namespace NRIApp.Features.Views.LocalService
{
    /// <summary>The Local Services landing page, which an edited post's detail takes off the stack.</summary>
    public class LS_Landing : ContentPage
    {
    }
}

namespace Analytics
{
    /// <summary>Crash reports, written to the debug log (no crash reporting service is used here).</summary>
    public static class AnalyticsHelper
    {
        public static void SendCrashes(string where, string kind, string detail, Xamarin.Insights.Severity severity) =>
            System.Diagnostics.Debug.WriteLine(severity + " " + kind + " in " + where + ": " + detail);
    }
}

namespace NRIApp.LocalService.Features.ViewModels
{
    /// <summary>A marketplace product with its like count; like is "1" when the user likes it.</summary>
    public class LS_MarketPlaceSubCategoryItems
    {
        public int count { get; set; }
        public string like { get; set; }
    }

    public class LS_HomeProductDetail
    {
        public List<LS_Review> rev { get; set; } = new List<LS_Review>();
    }

    /// <summary>A marketplace product's detail: its reviews and the user's like.</summary>
    public class LS_HomeProductViewModel : BaseViewModel
    {
        public List<LS_HomeProductDetail> LS_HomeDetailList { get; set; } = new List<LS_HomeProductDetail>();

        public void loadChange() => OnPropertyChanged(nameof(LS_HomeDetailList));

        /// <summary>Tells the server that the user likes (entry 0) or no longer likes (1) the product.</summary>
        public Task MarketPalceProductTokenUpdate(long Id, long Uid, int Entry) => LS_ViewModel.Api.LikeProduct(Id, Uid, Entry);
    }
}
