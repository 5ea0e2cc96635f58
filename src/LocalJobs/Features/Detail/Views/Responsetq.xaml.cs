/*
 * A page with a close button and back-button handling, bound to a new ResponsetqVM. When it
 * appears it may open the job seeker profile once, based on a static flag on the home page and the
 * stored user id. Closing it by button or by back press removes pages from the top of the
 * navigation stack. Two static values decide how many are removed: this page's dtlpagecode and
 * JobSuccess.viewadcode.
 */
using System;
using Acr.UserDialogs;
using NRIApp.LocalJobs.Features.Jobseeker.Models;
using NRIApp.LocalJobs.Features.Jobseeker.View;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Detail.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Responsetq : ContentPage
    {
        /// <summary>
        /// Loading dialog shown while pages are removed; each catch block hides it again.
        /// </summary>
        IUserDialogs dialogs = UserDialogs.Instance;
        
        /// <summary>
        /// Static, so the value is shared by every instance. Only 1 selects the branch that checks
        /// viewadcode; any other value removes just the top page.
        /// </summary>
        public static int dtlpagecode = 0;
        public Responsetq()
        {
            InitializeComponent();
            BindingContext = new ViewModels.ResponsetqVM();
           
        }

        protected override void OnAppearing()
        {
            try
            {
                // Needs the flag to equal 1 and UserPid to be non-null, non-empty and not "0".
                if (USHome.Views.HomePage.seekerlogincode == 1 && Helpers.Commonsettings.UserPid != "0" && Helpers.Commonsettings.UserPid != null && Helpers.Commonsettings.UserPid != "")
                {
                    Jobseekers_DATA demodata1 = new Jobseekers_DATA();
                    // The push is not awaited, so the flag reset below runs as soon as the push
                    // starts.
                    Navigation.PushAsync(new Jobseekerprofile(demodata1));
                    // Opened once: coming back from the profile does not open it again.
                    USHome.Views.HomePage.seekerlogincode = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception here only hides the loading dialog.
                dialogs.HideLoading();
            }
        }
        private void PostClose(object sender, EventArgs e)
        {
            try
            {
                dialogs.ShowLoading("");
                if (dtlpagecode == 1)
                {
                    if (LocalJobs.Features.Posting.Views.JobSuccess.viewadcode == 0)
                    {
                        // Both pages are read before either is removed, because Count drops after
                        // the first removal. With four pages on the stack, indices 3 and 2 are
                        // taken, leaving two pages.
                        Xamarin.Forms.Page jobsucces = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];
                        Xamarin.Forms.Page sellersden = Navigation.NavigationStack[Navigation.NavigationStack.Count - 2];
                        Navigation.RemovePage(jobsucces);
                        // Removing the page on top pops it, so these two calls unwind two pages.
                        Navigation.RemovePage(sellersden);
                    }
                    else
                    {
                        // With viewadcode not 0, only the top page is removed.
                        Xamarin.Forms.Page jobsucces = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];
                        Navigation.RemovePage(jobsucces);
                    }
                }
                else
                {
                    Xamarin.Forms.Page jobsucces = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];
                    Navigation.RemovePage(jobsucces);
                }
                dialogs.HideLoading();
            }
            catch (Exception ex)
            {
                dialogs.HideLoading();
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Uses the same removal rules as PostClose.
            try
            {
                dialogs.ShowLoading("");
                if (dtlpagecode == 1)
                {
                    if (dtlpagecode == 1 && LocalJobs.Features.Posting.Views.JobSuccess.viewadcode == 0)
                    {
                        Xamarin.Forms.Page jobsucces = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];
                        Xamarin.Forms.Page sellersden = Navigation.NavigationStack[Navigation.NavigationStack.Count - 2];
                        Navigation.RemovePage(jobsucces);
                        Navigation.RemovePage(sellersden);
                    }
                    else

                    {
                        Xamarin.Forms.Page jobsucces = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];
                        Navigation.RemovePage(jobsucces);
                    }
                }
                else
                {
                    Xamarin.Forms.Page jobsucces = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];
                    Navigation.RemovePage(jobsucces);
                }
                dialogs.HideLoading();
            }
            catch (Exception ex)
            {
                dialogs.HideLoading();
            }

            // Returning true marks the back press as handled, so Xamarin.Forms does not pop
            // another page after the removals above.
            return true;
        }
    }
}
