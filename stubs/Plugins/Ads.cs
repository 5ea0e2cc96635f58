// Stand-in for the app's ad helper over the AdMob ads service (not in this repository, and no
// ads are served here): it only marks the page on which an ad would show.
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    public static class AdMob
    {
        /// <summary>The page that last asked for an ad.</summary>
        public static Page Shown { get; private set; }

        public static void ShowAds(Page page) => Shown = page;
    }
}

namespace Xamarin
{
    /// <summary>Stand-in for the old Xamarin.Insights crash reporting SDK (no longer published): its severity levels.</summary>
    public static class Insights
    {
        public enum Severity
        {
            Warning,
            Error,
            Critical
        }
    }
}
