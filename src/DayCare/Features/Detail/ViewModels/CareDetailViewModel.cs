/*
 * Loads one daycare provider by id from the daycare API and exposes it to the detail page as
 * derived properties, each recomputed from Model on every read. Setting Model, or asking for all
 * dates, raises change notices for those derived names so the page reads them again. Shortlisting
 * goes through the Login1 gate. Commenting prompts for text before posting. Both report back with
 * alerts shown on the main page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.AppStart;
using NRIApp.DayCare.Features.List.Models;
using NRIApp.DayCare.Services;
using NRIApp.Helpers;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Features.CareDetails.ViewModels
{
    /// <summary>
    /// CareDetail: a daycare provider in full (about, dates and slots, timings, languages,
    /// service areas, portfolio, photos, videos, reviews with ratings) and the signed-in user's
    /// shortlist.
    /// </summary>
    public class CareDetailViewModel : BaseViewModel
    {
        /// <summary>The dates and slots shown before the user asks for all of them.</summary>
        private const int FirstDates = 2;
        private readonly string _id;
        private CareDetailModel _model;
        /// <summary>
        /// _allDates starts false and only ViewAllDatesCommand sets it, so once true it stays true
        /// for this view model.
        /// </summary>
        private bool _isRefreshing, _allDates;

        /// <summary>
        /// Changed runs after SetProperty on every set. The derived properties have no backing
        /// fields and are only re-read because of these notices.
        /// </summary>
        public CareDetailModel Model { get => _model; set { SetProperty(ref _model, value); Changed(); } }
        public bool IsRefreshing { get => _isRefreshing; set => SetProperty(ref _isRefreshing, value); }
        /// <summary>
        /// Returns a new source on each read, and null until the first load sets Model.
        /// </summary>
        public WebViewSource WebViewSource => Model == null ? null : new UrlWebViewSource { Url = Model.mapurl };
        public string EnquiresMessage => Model == null ? null : Model.enquiries + " parents enquired about " + Model.CompanyName + " this month";
        /// <summary>
        /// Compares the shown slots with all of them. For example, 5 slots before "view all" gives
        /// "Available dates (2 of 5)", and afterwards "(5 of 5)". With 1 slot, Take gives "(1 of
        /// 1)".
        /// </summary>
        public string AvailableDates => Model == null ? null : "Available dates (" + AvailableSlotsList.Count + " of " + Model.slots.Count + ")";
        public List<string> AvailableSlotsList => Model == null ? null : _allDates ? Model.slots : Model.slots.Take(FirstDates).ToList();
        public List<string> Timings => Model?.timings;
        public string CareProviderLanguageShareMessage => Model == null ? null : Model.CompanyName + " speaks " + string.Join(", ", Model.languages);
        public string Availability => "Availability";
        public string Experience => "Experience";
        public string LanguageSpeak => "Languages I speak";
        public List<string> PortfolioDetailsList => Model?.portfolio;
        public string CareProviderPortfolio => "Portfolio";
        public List<string> ServiceAreasList => Model?.serviceareas;

        public ICommand RefreshCommand { get; }
        public ICommand ViewAllDatesCommand { get; }
        public ICommand ShortListCommand { get; }
        public ICommand photourlclickcommand { get; }
        public ICommand videourlclickcommand { get; }
        public ICommand sharecmd { get; }
        public ICommand commentviewcmd { get; }

        public CareDetailViewModel(string id)
        {
            _id = id;
            // IsRefreshing is cleared only once Load has finished, so the refresh indicator stays
            // on until the new Model is set.
            RefreshCommand = new Command(async () => { await Load(); IsRefreshing = false; });
            ViewAllDatesCommand = new Command(() => { _allDates = true; Changed(); });
            ShortListCommand = new Command(ShortList);
            photourlclickcommand = new Command<string>(url => Device.OpenUri(new Uri(url)));
            // Photos and videos share one command, which opens the tapped url string with the
            // device.
            videourlclickcommand = photourlclickcommand;
            sharecmd = new Command<CareReview>(async review =>
                await CrossShare.Current.Share(new ShareMessage { Title = Model.CompanyName, Text = review.contributor + " rated " + review.rating + ": " + review.description }));
            commentviewcmd = new Command<CareReview>(Comment);
            // The first load is started without being awaited. Model and every derived property
            // stay null until it completes.
            _ = Load();
        }

        /// <summary>
        /// A new Refit client is built on each use from the configured base url.
        /// </summary>
        private static IDaycareApi Api => RestService.For<IDaycareApi>(Commonsettings.ApiBaseUrl);
        /// <summary>
        /// Alerts and prompts are shown on MainPage rather than on the detail page itself.
        /// </summary>
        private static Page CurrentPage => Application.Current.MainPage;

        private async Task Load()
        {
            Model = await Api.GetDetail(_id);
        }

        private void Changed()
        {
            foreach (var name in new[] { nameof(WebViewSource), nameof(EnquiresMessage), nameof(AvailableDates), nameof(AvailableSlotsList), nameof(Timings),
                nameof(CareProviderLanguageShareMessage), nameof(PortfolioDetailsList), nameof(ServiceAreasList) })
                OnPropertyChanged(name);
        }

        /// <summary>Adds the provider to the signed-in user's shortlist, or takes it off.</summary>
        private async void ShortList()
        {
            // With nobody signed in, the sign-in page is pushed and nothing is sent. The shortlist
            // only changes on a later tap.
            if (!await Login1.Required())
                return;
            // The reply's shortlisted flag picks the message. For example, true gives "<name> is
            // on your shortlist." and false gives "<name> is off your shortlist."
            var result = await Api.Shortlist(_id, new DaycareUserRequest { userpid = Commonsettings.UserPid });
            await CurrentPage.DisplayAlert("Shortlist", Model.CompanyName + (result.shortlisted ? " is on your shortlist." : " is off your shortlist."), "OK");
        }

        private async void Comment(CareReview review)
        {
            var comment = await CurrentPage.DisplayPromptAsync("Comment", "Your comment on " + review.contributor + "'s review");
            // A cancelled prompt returns null and is treated like blank text: nothing is posted.
            if (string.IsNullOrWhiteSpace(comment))
                return;
            // The comment is sent under both this provider's id and the review's own reviewid.
            await Api.CommentReview(_id, review.reviewid, new DaycareUserRequest { userpid = Commonsettings.UserPid, comment = comment });
            await CurrentPage.DisplayAlert("Comment", "Your comment has been posted.", "OK");
        }
    }
}
