/*
 * Drives the resume listing. Load resets to page one and fills an infinite-scroll collection,
 * whose OnLoadMore calls LoadNextPage for each further page until the count reaches the server's
 * total. Search, Filter and the saved toggle only change the private keyword, industry, experience
 * and saved fields and then call Load, so every query is rebuilt from page one with all current
 * criteria. LoadNextPage reads those fields, advances _page and stores the total, so it relies on
 * Load having reset _page first. Tapping a card sets the static ResumeDetailVM.Resumeid and pushes
 * ResumeDetail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Jobresume.Models;
using NRIApp.LocalJobs.Features.Jobresume.Services;
using NRIApp.LocalJobs.Features.Jobresume.Views;
using Plugin.Connectivity;
using Refit;
using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace NRIApp.LocalJobs.Features.Jobresume.ViewModels
{
    /// <summary>
    /// Resumelistings: the resumes of the user's city a page at a time, searched by a keyword,
    /// filtered by industry and experience, or those the signed-in user saved.
    /// </summary>
    public class jobResumeVm : BaseViewModel
    {
        private const string ClearFilters = "Clear filters";
        /// <summary>
        /// Ranges offered in the filter; the chosen name is stored and matched back here for its
        /// bounds, and the open-ended range sends no maximum.
        /// </summary>
        private static readonly (string name, int min, int? max)[] Experiences = { ("0-2 years", 0, 2), ("3-5 years", 3, 5), ("6+ years", 6, null) };
        private string _keyword, _industry, _experience;
        private bool _saved, _isBusy, _jobslistview, _nolisting, _nointernet, _isrefresh;
        private int _page, _total;

        public InfiniteScrollCollection<ResumeItem> Resumelist { get; }
        /// <summary>How many filters apply (industry, experience).</summary>
        public string filtercount => ((_industry == null ? 0 : 1) + (_experience == null ? 0 : 1)).ToString();
        /// <summary>
        /// Saved resumes are offered only while a user_id is stored in the application properties.
        /// </summary>
        public bool savedjobvisible => Application.Current.Properties.ContainsKey("user_id");
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public bool jobslistview { get => _jobslistview; set => SetProperty(ref _jobslistview, value); }
        public bool Nolisting { get => _nolisting; set => SetProperty(ref _nolisting, value); }
        public bool nointernet { get => _nointernet; set => SetProperty(ref _nointernet, value); }
        public bool isrefresh { get => _isrefresh; set => SetProperty(ref _isrefresh, value); }

        public ICommand TapSearchPage { get; }
        public ICommand filtercommand { get; }
        public ICommand savedjobcmd { get; }
        public ICommand refreshcmd { get; }
        public ICommand Retrycmd { get; }
        public ICommand viewprofilecmd { get; }
        public ICommand previewcmd { get; }
        public ICommand Taptodownload { get; }
        public ICommand gotopostpagecmd { get; }

        public jobResumeVm()
        {
            // More is requested only while fewer items are held than the last total; the items
            // LoadNextPage returns are added by the collection itself.
            Resumelist = new InfiniteScrollCollection<ResumeItem>
            {
                OnLoadMore = LoadNextPage,
                OnCanLoadMore = () => Resumelist.Count < _total
            };
            TapSearchPage = new Command(Search);
            filtercommand = new Command(Filter);
            // Flips between all resumes and the user's saved ones, then starts again from page
            // one.
            savedjobcmd = new Command(async () => { _saved = !_saved; await Load(); });
            // The pull-to-refresh indicator is cleared only after the reload finishes.
            refreshcmd = new Command(async () => { await Load(); isrefresh = false; });
            Retrycmd = new Command(async () => await Load());
            viewprofilecmd = new Command<ResumeItem>(async item => await Open(item));
            previewcmd = viewprofilecmd;
            Taptodownload = new Command<ResumeItem>(item => Device.OpenUri(new Uri(item.cvurl)));
            gotopostpagecmd = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new Posting.Views.Jobdetails()));
            _ = Load();
        }

        private static IResumeApi Api => RestService.For<IResumeApi>(Commonsettings.ApiBaseUrl);

        private static async Task Open(ResumeItem item)
        {
            // Must be set before ResumeDetail is built, because ResumeDetailVM copies this static
            // into a readonly field when it is constructed.
            ResumeDetailVM.Resumeid = item.resumeid;
            await Application.Current.MainPage.Navigation.PushAsync(new ResumeDetail());
        }

        /// <summary>The first page again; the offline panel instead when there is no network.</summary>
        private async Task Load()
        {
            // These two are computed, so nothing raises them on its own; raising them here lets
            // the saved button and filter badge follow sign-in and filter changes.
            OnPropertyChanged(nameof(savedjobvisible));
            OnPropertyChanged(nameof(filtercount));
            // Offline, the list is left as it was and both result flags below turn false, so only
            // the no-internet panel shows.
            nointernet = !CrossConnectivity.Current.IsConnected;
            if (!nointernet)
            {
                IsBusy = true;
                // Zeroing the page before clearing makes LoadNextPage ask for page 1.
                _page = 0;
                Resumelist.Clear();
                foreach (var item in await LoadNextPage())
                    Resumelist.Add(item);
                IsBusy = false;
            }
            jobslistview = !nointernet && Resumelist.Count > 0;
            Nolisting = !nointernet && Resumelist.Count == 0;
        }

        private async Task<IEnumerable<ResumeItem>> LoadNextPage()
        {
            // With no experience filter, FirstOrDefault yields the default tuple (null, 0, null);
            // the null check below then sends no minimum instead of 0, and max is already null.
            // For "3-5 years" the call sends 3 and 5.
            var experience = Experiences.FirstOrDefault(e => e.name == _experience);
            var result = await Api.GetResumes(Commonsettings.Usercityurl, _page + 1, _keyword, _industry,
                _experience == null ? (int?)null : experience.min, experience.max, _saved ? Commonsettings.UserPid : null);
            // The counter moves only after an answer arrives, so a failed call leaves the next
            // request on the same page.
            _page++;
            _total = result.total;
            return result.resumes;
        }

        private async void Search()
        {
            var keyword = await Application.Current.MainPage.DisplayPromptAsync("Search resumes", "Role, name, industry or skill", initialValue: _keyword);
            // A cancelled prompt returns null and keeps the current search; a blank answer clears
            // the keyword.
            if (keyword == null)
                return;
            _keyword = string.IsNullOrWhiteSpace(keyword) ? null : keyword.Trim();
            await Load();
        }

        /// <summary>Chooses an industry or an experience range (each replaces its kind), or clears both.</summary>
        private async void Filter()
        {
            // Industries are fetched each time the sheet opens and prefixed, so the answer can be
            // told apart from the experience ranges.
            var industries = (await Api.GetIndustries()).Select(i => "Industry: " + i);
            var choice = await Application.Current.MainPage.DisplayActionSheet("Filter", "Cancel", ClearFilters,
                industries.Concat(Experiences.Select(e => "Experience: " + e.name)).ToArray());
            // Dismissing the sheet or choosing Cancel leaves the filters and the list as they are.
            if (choice == null || choice == "Cancel")
                return;
            // Picking an industry keeps any experience range and the reverse; "Experience: 6+
            // years" becomes "6+ years", which LoadNextPage matches to a minimum of 6 and no
            // maximum.
            if (choice == ClearFilters)
                _industry = _experience = null;
            else if (choice.StartsWith("Industry: "))
                _industry = choice.Substring("Industry: ".Length);
            else
                _experience = choice.Substring("Experience: ".Length);
            await Load();
        }
    }
}
