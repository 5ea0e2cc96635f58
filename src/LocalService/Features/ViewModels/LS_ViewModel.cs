using System.Linq;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Services;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.ViewModels
{
    /// <summary>
    /// What the Local Services screens hand on to each other: the category chosen on Home, the
    /// tag found by a search, the filter applied to the listing, and the business open in LS_Detail.
    /// </summary>
    public static class LS_ViewModel
    {
        public const int MaxMiles = 1000;

        public static string primarytag, primarytagid;
        public static string searchtag, searchtagid;
        /// <summary>The tag whose service types the filter offers.</summary>
        public static string stagid;
        /// <summary>The service types the filter chose, comma separated; empty for none.</summary>
        public static string filterprimarytagid = "";
        public static bool filteropennow;
        public static int filterminmiles, filtermaxmiles = MaxMiles;
        /// <summary>The business that LS_Detail shows.</summary>
        public static string bizid;

        public static ILocalServiceApi Api => RestService.For<ILocalServiceApi>(Commonsettings.ApiBaseUrl);

        public static Page GetCurrentPage()
        {
            return Application.Current.MainPage.Navigation.NavigationStack.LastOrDefault();
        }

        public static void ClearFilter()
        {
            filterprimarytagid = "";
            filteropennow = false;
            filterminmiles = 0;
            filtermaxmiles = MaxMiles;
        }

        /// <summary>How many filters apply: open now, each service type, a narrowed miles range.</summary>
        public static int FilterCount()
        {
            return (filteropennow ? 1 : 0)
                + (string.IsNullOrEmpty(filterprimarytagid) ? 0 : filterprimarytagid.Split(',').Length)
                + (filterminmiles > 0 || filtermaxmiles < MaxMiles ? 1 : 0);
        }
    }
}
