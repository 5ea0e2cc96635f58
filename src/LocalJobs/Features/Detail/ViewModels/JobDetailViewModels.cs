/*
 * View models for the job detail pages. JobDetailsVM loads an ad and the report reasons, toggles
 * between the short and full description, and sends a report for the one ticked reason.
 * CompanyProfileVM loads a company and lets the user share a review, open an opening's ad or apply
 * for it. Applying then opens Responsetq, whose view model opens the seeker profile or starts
 * sign-in. Every call builds its Refit client and finds navigation through JobDetailApi.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.AppStart;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Detail.Models;
using NRIApp.LocalJobs.Features.Detail.Services;
using NRIApp.LocalJobs.Features.Detail.Views;
using NRIApp.LocalJobs.Features.Jobseeker.Models;
using NRIApp.LocalJobs.Features.Jobseeker.View;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalJobs.Features.Detail.ViewModels
{
    internal static class JobDetailApi
    {
        /// <summary>
        /// A new client on each access, built from ApiBaseUrl as it is at that moment.
        /// </summary>
        public static IJobDetailApi Api => RestService.For<IJobDetailApi>(Commonsettings.ApiBaseUrl);
        /// <summary>
        /// Pushes and pops go through the main page's navigation stack, not the page that owns the
        /// view model.
        /// </summary>
        public static INavigation Navigation => Application.Current.MainPage.Navigation;
    }

    /// <summary>
    /// JobDetails: a job ad, its description shortened until "view more", its skills; reporting the
    /// ad for a reason; its company's profile.
    /// </summary>
    public class JobDetailsVM : BaseViewModel
    {
        private const int ShortLength = 100;
        private readonly string _adid;
        private JobAdDetail _detail = new JobAdDetail();
        private bool _expanded;
        private List<ReportReason> _reasons = new List<ReportReason>();

        /// <summary>
        /// The two description properties are raised even when SetProperty finds no change, because
        /// both are computed from Detail.
        /// </summary>
        public JobAdDetail Detail { get => _detail; set { SetProperty(ref _detail, value); OnPropertyChanged(nameof(Shortdescription)); OnPropertyChanged(nameof(Fulldescription)); } }
        /// <summary>
        /// Collapsed is raised with Expanded, so bindings showing either text swap together.
        /// </summary>
        public bool Expanded { get => _expanded; set { SetProperty(ref _expanded, value); OnPropertyChanged(nameof(Collapsed)); } }
        public bool Collapsed => !Expanded;
        /// <summary>
        /// A 250-character description shows its first 100 characters plus "... View more"; one of
        /// 100 characters or fewer shows unchanged, and a null description stays null.
        /// </summary>
        public string Shortdescription => (Detail.description?.Length ?? 0) > ShortLength ? Detail.description.Substring(0, ShortLength) + "... View more" : Detail.description;
        /// <summary>
        /// The suffix is always appended, even to a description short enough to need no shortening.
        /// </summary>
        public string Fulldescription => Detail.description + " View less";
        public List<ReportReason> Reportreasons { get => _reasons; set => SetProperty(ref _reasons, value); }

        public ICommand Viewmorecommand { get; }
        public ICommand Viewlesscommand { get; }
        public ICommand Selectreportflag { get; }
        public ICommand Reportcommand { get; }
        public ICommand Backcommand { get; }
        public ICommand Companycommand { get; }

        public JobDetailsVM(string adid)
        {
            _adid = adid;
            Viewmorecommand = new Command(() => Expanded = true);
            Viewlesscommand = new Command(() => Expanded = false);
            // Ticks only the tapped reason and unticks the others, comparing by reference.
            Selectreportflag = new Command<ReportReason>(reason => Reportreasons.ForEach(r => r.selected = r == reason));
            Reportcommand = new Command(Report);
            Backcommand = new Command(async () => await JobDetailApi.Navigation.PopAsync());
            Companycommand = new Command(async () =>
            {
                // companyid stays null until the ad has loaded, so an early tap does nothing.
                if (Detail.companyid != null)
                    await JobDetailApi.Navigation.PushAsync(new CompanyProfile(Detail.companyid));
            });
            // The load starts without being awaited, so the page shows the blank ad until the
            // replies arrive.
            _ = Load();
        }

        private async Task Load()
        {
            // The calls run one after the other: the ad first, then the reasons.
            Detail = await JobDetailApi.Api.GetAd(_adid);
            Reportreasons = await JobDetailApi.Api.GetReportReasons();
        }

        private async void Report()
        {
            // Selectreportflag keeps at most one reason ticked, so this is the user's choice or
            // null.
            var reason = Reportreasons.FirstOrDefault(r => r.selected);
            if (reason == null)
            {
                await Application.Current.MainPage.DisplayAlert("Report", "Please choose a reason.", "OK");
                return;
            }
            // Only the reason's text is sent; adid goes in the route.
            await JobDetailApi.Api.Report(_adid, new JobNote { reason = reason.reportlist });
            await Application.Current.MainPage.DisplayAlert("Report", "Thank you. The ad has been reported.", "OK");
        }
    }

    /// <summary>CompanyProfile: a company's reviews (shared from here), openings (opened or applied for), salaries and benefits.</summary>
    public class CompanyProfileVM : BaseViewModel
    {
        private CompanyData _company = new CompanyData();

        public CompanyData Company { get => _company; set => SetProperty(ref _company, value); }
        public ICommand sharereviewcmd { get; }
        public ICommand DetailjobsCommandJO { get; }
        public ICommand applyforcompanyjobopeninglist { get; }

        public CompanyProfileVM(string companyid)
        {
            // Shares the company name as the title, with text such as "Reviewer rated 4: Helpful
            // team" built from the review's contributor, rating and description.
            sharereviewcmd = new Command<CompanyReview>(async review =>
                await CrossShare.Current.Share(new ShareMessage { Title = Company.name, Text = review.contributor + " rated " + review.rating + ": " + review.description }));
            DetailjobsCommandJO = new Command<JobOpening>(async opening => await JobDetailApi.Navigation.PushAsync(new JobDetails(opening.adid)));
            applyforcompanyjobopeninglist = new Command<JobOpening>(async opening =>
            {
                // Only the presence of the "user_id" key is checked; when it is there, the id sent
                // is Commonsettings.UserPid, otherwise userid is null.
                await JobDetailApi.Api.Apply(opening.adid, new JobNote { userid = Application.Current.Properties.ContainsKey("user_id") ? Commonsettings.UserPid : null });
                // Applied from the company's page: closing the success page comes back here.
                Responsetq.dtlpagecode = 0;
                // Opened only after the application call completes.
                await JobDetailApi.Navigation.PushAsync(new Responsetq());
            });
            _ = Load(companyid);
        }

        private async Task Load(string companyid)
        {
            Company = await JobDetailApi.Api.GetCompany(companyid);
        }
    }

    /// <summary>Responsetq: after applying, "Create Job Profile" opens the seeker's profile, signing the user in first.</summary>
    public class ResponsetqVM : BaseViewModel
    {
        public ICommand jobprofile { get; }

        public ResponsetqVM()
        {
            jobprofile = new Command(async () =>
            {
                // A stored "user_id" key counts as signed in.
                if (Application.Current.Properties.ContainsKey("user_id"))
                {
                    // Opens the profile with an empty Jobseekers_DATA.
                    await JobDetailApi.Navigation.PushAsync(new Jobseekerprofile(new Jobseekers_DATA()));
                    return;
                }
                // Back on Responsetq after signing in, its OnAppearing opens the profile.
                USHome.Views.HomePage.seekerlogincode = 1;
                // The flag above must be set before this call.
                await Login1.Required();
            });
        }
    }
}
