/*
 * Static helpers: one dials a number through a tel: URI, and one pushes a popup page onto the main
 * page's navigation.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace NRIApp.LocalJobs
{
    public static class CommonMethods
    {
        /// <summary>Opens the phone's dialer with the number.</summary>
        public static void CallNumber(string number)
        {
            Device.OpenUri(new Uri("tel:" + number));
        }
    }

    public static class NavigationManager
    {
        public static void PushPopup(PopupPage popup)
        {
            // The returned task is not awaited, so the caller goes on at once.
            Application.Current.MainPage.Navigation.PushPopupAsync(popup);
        }
    }
}
