/*
 * Shows the page that follows a rental post response, building its view model in one of two ways
 * depending on whether the response asks for an OTP step, and sends the back button to the root of
 * the navigation stack.
 */
using Newtonsoft.Json;
using NRIApp.Rentals.Features.Post.Models;
using NRIApp.Rentals.Features.Post.ViewModels;
using Refit;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Rentals.Features.Post.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LcfotpRT : ContentPage
	{
		public LcfotpRT(NRIApp.Rentals.Features.Post.Models.RTResponse res, string pinno)
		{
			InitializeComponent();
            lcfsecond.postsuccessbackbtn = 1;
            // A flag of exactly 1 uses the constructor that takes the flag; any other value uses
            // the overload with the literal "1".
            if (res .isResponseotp  == 1)
            {
                BindingContext = new VMRTLCF(res.isResponseotp, res, pinno);
            }
            else
            {
                BindingContext = new VMRTLCF(res, pinno, "1");
            }
		}

        protected override bool OnBackButtonPressed()
        {
            // Returning true below keeps the platform from also handling the back press.
            GetCurrentPage().Navigation.PopToRootAsync();
            return true;
        }

        Page GetCurrentPage()
        {
            return Application.Current.MainPage.Navigation.NavigationStack.LastOrDefault();
        }
    }
}
