/*
 * Builds a contact page for one ad: the constructor sets the title, binds the checkbox image and
 * attaches a VMRT_Detail view model built from the ad id and three zero values, while gototc opens
 * a fixed web page outside the app.
 */
using System;
using NRIApp.Controls;
using NRIApp.Rentals.Features.List.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Rentals.Features.List.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Contact_RT : ContentPage
    {
        public Contact_RT(string adid)
        {
            InitializeComponent();
            // These zeros are passed unchanged to VMRT_Detail as its starting values.
            int count = 0;
            int favoritecount = 0;
            int isifavorite = 0;

            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            Title = " Contact Advertiser";
            // The binding path TCcheckimg is resolved against the VMRT_Detail assigned below.
            checkbximg.SetBinding(Image.SourceProperty, "TCcheckimg");
            BindingContext = new VMRT_Detail(adid, count, favoritecount, isifavorite);
        }
        public void gototc(object sender, EventArgs e)
        {

            // Device.OpenUri hands the address to the platform's handler and leaves this page's
            // navigation unchanged.
            Device.OpenUri(new System.Uri("https://us.rentalportal.example/terms"));


        }
    }
}
