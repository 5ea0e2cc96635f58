/*
 * Collects the ad's title and description, copies them trimmed into the Postfirst draft passed in,
 * and sends the draft with the ad id through the Refit IRoommatePostApi client. After the send it
 * sets lcfsecond.postscuccesbackbtn, shows a confirmation, clears the navigation stack to its root
 * and opens DetailRMList for the ad.
 */
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.Roommates.Features.List.Views;
using NRIApp.Roommates.Features.Post.Models;
using NRIApp.Roommates.Features.Post.Services;
using NRIApp.Roommates.Features.Post.Views;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Roommates.Features.Post.ViewModels
{
    /// <summary>The last step of a new roommate ad (PostDescription): its title and description, which list the ad; its detail then opens.</summary>
    public class VMPost : BaseViewModel
    {
        private const string PageTitle = "Room Description";
        /// <summary>
        /// The draft object given to the constructor; Submit fills in its title and description
        /// just before sending it.
        /// </summary>
        private readonly Postfirst _post;
        private readonly int _adid;
        private string _adtitle, _addescription;

        public string AdTitle { get => _adtitle; set => SetProperty(ref _adtitle, value); }
        public string AdDescription { get => _addescription; set => SetProperty(ref _addescription, value); }
        public ICommand postdescrptionsubmit { get; }

        public VMPost(Postfirst obj, int adid, int agentid, string ordertype, string coupon)
        {
            _post = obj;
            _adid = adid;
            postdescrptionsubmit = new Command(Submit);
        }

        private async void Submit()
        {
            var page = Application.Current.MainPage;
            // The title is checked before the description, so the user sees one alert at a time.
            // Null, empty and whitespace-only text all count as missing.
            var error = string.IsNullOrWhiteSpace(AdTitle) ? "Please enter the ad title."
                : string.IsNullOrWhiteSpace(AdDescription) ? "Please enter the ad description." : null;
            if (error != null)
            {
                await page.DisplayAlert(PageTitle, error, "OK");
                return;
            }
            // The check above has already ruled out null here, so Trim cannot throw; surrounding
            // spaces are dropped before the draft is sent.
            _post.title = AdTitle.Trim();
            _post.description = AdDescription.Trim();
            // The call is awaited. If it throws, the flag, the alert and the navigation below are
            // skipped.
            await RestService.For<IRoommatePostApi>(Commonsettings.ApiBaseUrl).PostDescription(_adid, _post);
            lcfsecond.postscuccesbackbtn = 1;
            await page.DisplayAlert(PageTitle, "Your ad has been posted.", "OK");
            // Popping to the root first means DetailRMList is pushed directly onto the root page,
            // so Back from the detail skips the posting pages.
            await page.Navigation.PopToRootAsync();
            await page.Navigation.PushAsync(new DetailRMList(_adid.ToString()));
        }
    }
}
