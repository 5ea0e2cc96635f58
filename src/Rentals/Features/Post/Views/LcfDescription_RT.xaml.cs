/*
 * Shows an "Ad Description" page whose bindings come from a view model built from the response and
 * date, and clears a shared flag whenever the page appears.
 */
using NRIApp.Rentals.Features.Post.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Rentals.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LcfDescription_RT : ContentPage
    {
        public LcfDescription_RT(Models.RTResponse res, DateTime Frdate)
        {
            InitializeComponent();
            //INFO: Custom back button for ios devices
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            this.Title = "Ad Description";

            // The response is passed whole and also with its ExpRent and countflag values as
            // separate arguments.
            this.BindingContext = new VMRTLCF(res, Frdate, res.ExpRent, res.countflag);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, including returning to this page, not only after
            // construction.
            lcfsecond.postsuccessbackbtn = 0;
        }
    }
}
