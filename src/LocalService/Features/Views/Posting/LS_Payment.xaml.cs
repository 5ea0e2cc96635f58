/*
 * Payment page for a local-service posting: it builds an LS_Flex_Payment_VM from the ad data and
 * the chosen package, shows the package amount, and sets item templates for the expiry-year picker
 * and the list. The second constructor wraps a bare amount and ad id into those objects.
 */
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.ViewModels;
using Plugin.Connectivity;
using Refractored.XamForms.PullToRefresh;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalService.Features.Views.Posting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LS_Payment : ContentPage
    {
        #region "CONSTRUCTORS..."
        public LS_Payment(LS_PRIME_BY_GUID_DATA lpbg,SELECTED_PACKAGE sp)
        {
            InitializeComponent();
            this.BindingContext = new LS_Flex_Payment_VM(lpbg, sp);
            this.Title = "Payment";
            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS this sets the back-button text for pages pushed on top of this one.
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            // Decimal formatting keeps its scale, so an amount of 25.00 shows as "$25.00".
            lblprice.Text = "$" + sp.amount;
            lblamnt.Text = "$" + sp.amount;
            ExpiryYear.ItemTemplate = CreateExpiryYearTemplate();
            listdata.ItemTemplate = CityItemTemplate();
        }

        /// <summary>
        /// Only adid and amount are set; every other field of both objects keeps its default value.
        /// </summary>
        public LS_Payment(decimal amount, string adid) : this(new LS_PRIME_BY_GUID_DATA { adid = adid }, new SELECTED_PACKAGE { amount = amount })
        {

        }
        #endregion
    }
}
