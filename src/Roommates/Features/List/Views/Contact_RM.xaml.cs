/*
 * Builds a contact page for one ad: it sets the title and, on iOS, the back-button label, binds
 * the checkbox image to TCcheckimg and uses a VM_Detail for the ad id as binding context. gototc
 * opens the terms page in the browser.
 */
using NRIApp.Controls;
using NRIApp.Roommates.Features.List.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Roommates.Features.List.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Contact_RM : ContentPage
    {
        public Contact_RM(string adid)
        {
            // These three zeros go to VM_Detail with the ad id.
            var currCity = 0;
            var currSchool = 0;
            var currStar = 0;
            InitializeComponent();
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            Title = "Contact Advertiser";
            // This binding resolves against the VM_Detail set on the next line.
            checkbximg.SetBinding(Image.SourceProperty, "TCcheckimg");
            BindingContext = new VM_Detail(adid, currCity, currSchool, currStar);
        }

        public void gototc(object sender, System.EventArgs e)
        {
            Device.OpenUri(new System.Uri("https://app.example/terms"));
        }
    }
}
