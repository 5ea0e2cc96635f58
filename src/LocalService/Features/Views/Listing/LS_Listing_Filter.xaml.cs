/*
 * Filter page whose range slider's lower and upper ends bind to Minmiles and Maxmiles of a
 * LS_Listing_Search built from the current stagid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.LocalService.Features.ViewModels;
using Xamarin.RangeSlider.Forms;

namespace NRIApp.LocalService.Features.Views.Listing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LS_Listing_Filter : ContentPage
    {
        
        public LS_Listing_Filter()
        {
            InitializeComponent ();
            // Only iOS gets a back-button title; the bar styling below casts the app's main page
            // to NavigationPage, throwing if it is anything else.
            if(Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetBackButtonTitle(this,"Back");
            }
            ((NavigationPage)App.Current.MainPage).BarBackgroundColor = Color.FromHex("#e30045");
            ((NavigationPage)App.Current.MainPage).BarTextColor = Color.White;
            slidervalue.SetBinding(RangeSlider.LowerValueProperty, "Minmiles");
            slidervalue.SetBinding(RangeSlider.UpperValueProperty, "Maxmiles");
            BindingContext = new LS_Listing_Search(LS_ViewModel.stagid, "filter","1");
        }

       


    }
}
