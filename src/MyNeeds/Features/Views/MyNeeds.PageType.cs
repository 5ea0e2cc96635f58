/*
 * Gives the MyNeeds page a field holding the stored "MyNeedsList" setting, read through the
 * cross-platform settings plugin.
 */
using NRIApp.MyNeeds.Features.Models;
using NRIApp.MyNeeds.Features.ViewModels;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using Plugin.Settings;


namespace NRIApp.MyNeeds.Features.Views
{
    public partial class MyNeeds : ContentPage
    {
        /// <summary>
        /// Read once per page instance, before the constructor body runs, so later changes to the
        /// setting don't reach this page; falls back to Keys.defaultValue when nothing is stored.
        /// </summary>
        string pagetype = CrossSettings.Current.GetValueOrDefault("MyNeedsList", Keys.defaultValue);
    }
}
