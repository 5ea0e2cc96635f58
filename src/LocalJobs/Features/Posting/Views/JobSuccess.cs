/*
 * Confirms a posted job ad and offers to open it or return to the navigation root; the static
 * viewadcode flag records whether the ad was opened from here.
 */
using Xamarin.Forms;

namespace NRIApp.LocalJobs.Features.Posting.Views
{
    /// <summary>The job ad is posted.</summary>
    public class JobSuccess : ContentPage
    {
        /// <summary>1 once the posted ad was opened from here; Responsetq then unwinds one page less.</summary>
        public static int viewadcode;

        private readonly string _adid;

        public JobSuccess(string adid)
        {
            _adid = adid;
            Title = "Job posted";
            var view = new Button { Text = "View ad" };
            view.Clicked += async (sender, e) =>
            {
                // Set before the push, so it is already 1 by the time the detail page appears.
                viewadcode = 1;
                await Navigation.PushAsync(new Detail.Views.JobDetails(_adid));
            };
            var done = new Button { Text = "Done" };
            done.Clicked += async (sender, e) => await Navigation.PopToRootAsync();
            Content = new StackLayout { Padding = 20, Children = { new Label { Text = "Your job ad has been posted." }, view, done } };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Cleared whenever this page shows again, including on return from the ad.
            viewadcode = 0;
        }
    }
}
