// Stand-in for the Rg.Plugins.Popup package (not served here): a popup page shown over the app,
// here as a modal page.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation navigation, Pages.PopupPage page, bool animate = true) =>
            navigation.PushModalAsync(page, animate);

        public static Task PopPopupAsync(this INavigation navigation, bool animate = true) =>
            navigation.PopModalAsync(animate);
    }
}
