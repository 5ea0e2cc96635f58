/*
 * Builds the page's view tree from its XAML at runtime, then stores the named elements in fields
 * so the rest of the page can use them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System.Net.Http;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using NRIApp.DayCare.Features.List.ViewModels;
using Plugin.Share;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using Color = Xamarin.Forms.Color;
using Device = Xamarin.Forms.Device;
using HttpClient = System.Net.Http.HttpClient;
using ListView = Xamarin.Forms.ListView;
using Page = Xamarin.Forms.Page;

namespace NRIApp.DayCare.Features.List.Views
{
    public partial class DaycareListing : ContentPage
    {
        #region InitializeComponentRuntime

        /// <summary>
        /// Run this before any code reads the element fields, because they stay unset until the
        /// lookups below finish.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Parsing the XAML first is what creates and registers the named elements, so each
            // lookup below depends on this step.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(DaycareListing));
            // Each lookup name must match an x:Name in the XAML exactly.
            filtercntframe = this.FindByName<Frame>("filtercntframe");
            filtrcnt = this.FindByName<Label>("filtrcnt");
            listdata = this.FindByName<ListView>("listdata");
            listingloader = this.FindByName<ActivityIndicator>("listingloader");
            nolistblk = this.FindByName<StackLayout>("nolistblk");
            nointernet = this.FindByName<StackLayout>("nointernet");
        }

        #endregion
    }
}
