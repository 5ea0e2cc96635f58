using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>A list whose scroll bar the platforms show; without a platform, a plain ListView.</summary>
    public class ListviewScrollbar : ListView
    {
    }
}
