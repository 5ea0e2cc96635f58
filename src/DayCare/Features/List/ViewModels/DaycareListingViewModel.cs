/*
 * Pages daycare listings from the daycare API into an infinite-scroll collection. Load resets to
 * page one and fills the first page, and the collection calls LoadNextPage for more while its rows
 * are fewer than the server's total. Every query sends the current sort, category, care type,
 * keyword, saved and miles state. So each command changes one of these and calls Load again.
 * Tapping a row opens the detail page once, and a second instance built with miles set serves the
 * miles list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.DayCare.Features.Detail.Views;
using NRIApp.DayCare.Features.List.Models;
using NRIApp.DayCare.Features.List.Views;
using NRIApp.DayCare.Services;
using NRIApp.Features.CareDetails.ViewModels;
using NRIApp.Helpers;
using Plugin.Connectivity;
using Refit;
using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace NRIApp.DayCare.Features.List.ViewModels
{
    /// <summary>
    /// DaycareListing: the daycare providers of the user's city (or, for DaycareListing_Miles,
    /// within 30 miles of it) a page at a time, featured ones first, then the nearest; filtered
    /// by category and care type, searched, sorted, or those the signed-in user shortlisted.
    /// </summary>
    public class DaycareListingViewModel : BaseViewModel
    {
        /// <summary>
        /// Used as the action sheet's destructive button, and Filter compares the choice against
        /// this same text.
        /// </summary>
        private const string ClearFilters = "Clear filters";
        /// <summary>
        /// Fixed for the life of this instance; the miles page gets its own instance built with
        /// true.
        /// </summary>
        private readonly bool _miles;
        private string _sort, _category, _caretype, _keyword;
        private bool _saved, _isBusy, _nolisting, _nointernet, _isrefresh;
        /// <summary>
        /// _page is the last page loaded, or 0 before any page. _total is the match count from the
        /// latest reply.
        /// </summary>
        private int _page, _total;

        public InfiniteScrollCollection<DaycareItem> listings { get; }
        /// <summary>How many filters apply (category, care type).</summary>
        public string filterlistcount => ((_category == null ? 0 : 1) + (_caretype == null ? 0 : 1)).ToString();
        public bool savedjobvisible => Application.Current.Properties.ContainsKey("user_id");
        public bool mileslistingvisible => !_miles && !_saved;
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public bool Nolisting { get => _nolisting; set => SetProperty(ref _nolisting, value); }
        public bool nointernet { get => _nointernet; set => SetProperty(ref _nointernet, value); }
        public bool isrefresh { get => _isrefresh; set => SetProperty(ref _isrefresh, value); }

        public ICommand TapSearchPage { get; }
        public ICommand filtercommand { get; }
        public ICommand sortbycommand { get; }
        public ICommand savedadcmd { get; }
        public ICommand mileslistngcmd { get; }
        public ICommand refreshcmd { get; }
        public ICommand Refreshcommand { get; }
        public ICommand CareDetailCommand { get; }
        public ICommand NavigatetoDaycareDetails { get; }
        public ICommand removeitemFeaturedAd { get; }

        public DaycareListingViewModel(bool miles = false)
        {
            _miles = miles;
            // The collection adds whatever LoadNextPage returns. It asks for more while rows are
            // fewer than _total: for example, 20 rows of 45 asks again and 45 of 45 stops.
            listings = new InfiniteScrollCollection<DaycareItem>
            {
                OnLoadMore = LoadNextPage,
                OnCanLoadMore = () => listings.Count < _total
            };
            TapSearchPage = new Command(Search);
            filtercommand = new Command(Filter);
            sortbycommand = new Command(Sort);
            // Each tap flips between saved-only and the full list, then reloads from page one with
            // the new flag.
            savedadcmd = new Command(async () => { _saved = !_saved; await Load(); });
            mileslistngcmd = new Command(async () =>
                await Navigation.PushAsync(new DaycareListing_Miles { BindingContext = new DaycareListingViewModel(true) }));
            // refreshcmd also clears isrefresh once loading ends; Refreshcommand only reloads.
            refreshcmd = new Command(async () => { await Load(); isrefresh = false; });
            Refreshcommand = new Command(async () => await Load());
            CareDetailCommand = new Command<DaycareItem>(async item => await Open(item));
            NavigatetoDaycareDetails = CareDetailCommand;
            // Hides the featured provider with this id for the user, then reloads so it drops out
            // of the list.
            removeitemFeaturedAd = new Command<string>(async id =>
            {
                await Api.HideFeatured(id, new DaycareUserRequest { userpid = Commonsettings.UserPid });
                await Load();
            });
            // The first load starts without being awaited, so the list stays empty until the first
            // reply arrives.
            _ = Load();
        }

        private static IDaycareApi Api => RestService.For<IDaycareApi>(Commonsettings.ApiBaseUrl);
        private static INavigation Navigation => Application.Current.MainPage.Navigation;

        /// <summary>A tap on the agency name also reaches the row: the provider opens once.</summary>
        private static async Task Open(DaycareItem item)
        {
            // If a detail page is already on top of the stack, this tap is dropped, so a row opens
            // once even when two taps reach it.
            if (Navigation.NavigationStack.LastOrDefault() is CareDetail)
                return;
            await Navigation.PushAsync(new CareDetail { BindingContext = new CareDetailViewModel(item.Id) });
        }

        /// <summary>The first page again; the offline panel instead when there is no network.</summary>
        private async Task Load()
        {
            // These three are computed values, so each load announces them again because sign-in,
            // saved or filter state may have changed. filterlistcount counts only category and
            // care type: both set gives "2", and the keyword is not counted.
            OnPropertyChanged(nameof(savedjobvisible));
            OnPropertyChanged(nameof(mileslistingvisible));
            OnPropertyChanged(nameof(filterlistcount));
            // When offline, the rows are left as they were and Nolisting becomes false, so only
            // the offline panel shows.
            nointernet = !CrossConnectivity.Current.IsConnected;
            if (!nointernet)
            {
                IsBusy = true;
                // The page counter is reset and the rows cleared before fetching, so LoadNextPage
                // asks for page 1.
                _page = 0;
                listings.Clear();
                foreach (var item in await LoadNextPage())
                    listings.Add(item);
                IsBusy = false;
            }
            // An empty online result shows the no-listing panel, for example when a keyword
            // matches nothing.
            Nolisting = !nointernet && listings.Count == 0;
        }

        private async Task<IEnumerable<DaycareItem>> LoadNextPage()
        {
            // Requests the page after the last one loaded. After Load resets _page to 0 it asks
            // for 1, and the collection's next call asks for 2.
            var result = await Api.GetListings(Commonsettings.Usercityurl, _page + 1, _sort, _category, _caretype, _keyword,
                Commonsettings.UserPid, _saved, _miles);
            // _page advances only after a reply arrives, so a call that throws leaves it on the
            // same page.
            _page++;
            // total is refreshed with each page, so the load-more check follows the latest count.
            _total = result.total;
            return result.listings;
        }

        private async void Search()
        {
            var keyword = await Application.Current.MainPage.DisplayPromptAsync("Search daycare", "Name, address or offering", initialValue: _keyword);
            // Null means the prompt was cancelled: the keyword is kept and nothing reloads.
            if (keyword == null)
                return;
            // Blank text clears the search, and other text is trimmed, so "  tots " becomes
            // "tots".
            _keyword = string.IsNullOrWhiteSpace(keyword) ? null : keyword.Trim();
            await Load();
        }

        /// <summary>Chooses a category or a care type (each replaces its kind), or clears both.</summary>
        private async void Filter()
        {
            // Categories are fetched each time the filter opens, so the sheet lists what the
            // server currently returns.
            var categories = await Api.GetCategories();
            // Category entries come first, then each care type once across all categories. The two
            // prefixes tell the kinds apart below.
            var choice = await Application.Current.MainPage.DisplayActionSheet("Filter", "Cancel", ClearFilters,
                categories.Select(c => "Category: " + c.categoryname)
                    .Concat(categories.SelectMany(c => c.types).Distinct().Select(t => "Care: " + t)).ToArray());
            // Cancel, or dismissing the sheet, leaves both filters unchanged.
            if (choice == null || choice == "Cancel")
                return;
            // Clearing resets both filters. A category choice keeps the care type and the reverse
            // also holds: for example, "Category: Home" sets _category to "Home" and leaves
            // _caretype alone.
            if (choice == ClearFilters)
                _category = _caretype = null;
            else if (choice.StartsWith("Category: "))
                _category = choice.Substring("Category: ".Length);
            else
                _caretype = choice.Substring("Care: ".Length);
            await Load();
        }

        private async void Sort()
        {
            // There are only two sorts. "Name (A-Z)" sends "name", and "Nearest" sends null, the
            // default order.
            var choice = await Application.Current.MainPage.DisplayActionSheet("Sort by", "Cancel", null, "Nearest", "Name (A-Z)");
            if (choice == null || choice == "Cancel")
                return;
            _sort = choice == "Name (A-Z)" ? "name" : null;
            await Load();
        }
    }
}
