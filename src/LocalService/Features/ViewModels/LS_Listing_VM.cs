/*
 * Pages through the businesses under a tag in a city. The constructor copies the filter held in
 * LS_ViewModel at that moment and builds an infinite-scroll collection whose load-more fetches the
 * next server page. It then starts loading the first page. Sort reloads this list in the chosen
 * order; search pushes a new listing page for the matched service. Each load sets the panel flags
 * so that exactly one of the list, the empty panel and the offline panel is on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.Views.Detail;
using NRIApp.LocalService.Features.Views.Leadform;
using NRIApp.LocalService.Features.Views.Listing;
using NRIApp.LocalService.ViewModel;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace NRIApp.LocalService.Features.ViewModels
{
    /// <summary>
    /// LS_Listing: the businesses under a tag in a city, a page at a time, with the filter that
    /// LS_ViewModel holds, sorted as the user chooses; and the code page of a request for a
    /// response sent from a row.
    /// </summary>
    public class LS_Listing_VM : LS_Otp_VM
    {
        /// <summary>The business that a request for a response goes to.</summary>
        public static string _Adid;

        private readonly string _tagids, _cityurl;
        private readonly bool _opennow;
        /// <summary>
        /// These are copied once, so a changed filter reaches the list only through a new instance.
        /// </summary>
        private readonly int _minmiles, _maxmiles;
        private string _sort = "";
        /// <summary>
        /// _page is the last page fetched, 0 before any; _total is the server's count of all
        /// matches.
        /// </summary>
        private int _page, _total;
        private bool _listingavail, _nolisting, _nointernet, _filterblkavail, _nofilterblk;

        public InfiniteScrollCollection<LS_Listing_Item> Primarytaglisting { get; }
        public string Filtercount { get; }
        public bool Listingavail { get => _listingavail; set => SetProperty(ref _listingavail, value); }
        public bool Nolisting { get => _nolisting; set => SetProperty(ref _nolisting, value); }
        public bool Nointernet { get => _nointernet; set => SetProperty(ref _nointernet, value); }
        public bool Filterblkavail { get => _filterblkavail; set => SetProperty(ref _filterblkavail, value); }
        public bool NoFilterblk { get => _nofilterblk; set => SetProperty(ref _nofilterblk, value); }

        public ICommand Filtercommand { get; }
        public ICommand Sortcommand { get; }
        public ICommand Clicklistingsearch { get; }
        public ICommand Retrylisting { get; }
        public ICommand Contactcommand { get; }
        public ICommand GetDetailPage { get; }
        public ICommand Contactrespcommand { get; }

        public LS_Listing_VM(LS_RESP_FORM lrf, string pinno) : base(pinno)
        {
        }

        /// <summary>
        /// The code page's enquiry id is the static _Adid, so every instance shares it.
        /// </summary>
        protected override string Enquiryid => _Adid;

        public LS_Listing_VM(string primarytagid, string citybasedurl) : base(null)
        {
            _tagids = primarytagid;
            _cityurl = citybasedurl;
            _opennow = LS_ViewModel.filteropennow;
            _minmiles = LS_ViewModel.filterminmiles;
            _maxmiles = LS_ViewModel.filtermaxmiles;
            int filters = LS_ViewModel.FilterCount();
            // For example, two filters give "Filter (2)" and none gives plain "Filter".
            Filtercount = filters > 0 ? "Filter (" + filters + ")" : "Filter";
            Primarytaglisting = new InfiniteScrollCollection<LS_Listing_Item>
            {
                OnLoadMore = LoadNextPage,
                OnCanLoadMore = () => Primarytaglisting.Count < _total
            };
            Filtercommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new LS_Listing_Filter()));
            Sortcommand = new Command(Sort);
            Clicklistingsearch = new Command(Search);
            Retrylisting = new Command(async () => await LoadListing());
            Contactcommand = new Command<LS_Listing_Item>(item => Device.OpenUri(new Uri("tel:" + item.virtualno)));
            GetDetailPage = new Command<LS_Listing_Item>(async item =>
                await Application.Current.MainPage.Navigation.PushAsync(new LS_Detail { BindingContext = new ChildViewModel(item.bizid) }));
            Contactrespcommand = new Command<LS_Listing_Item>(async item =>
                await Application.Current.MainPage.Navigation.PushAsync(new LS_Leadform(item.bizid, item.title, null)));
            // Not awaited, so the constructor returns before the first page arrives.
            _ = LoadListing();
        }


        /// <summary>The first page again; the offline panel instead when there is no network.</summary>
        private async Task LoadListing()
        {
            // Connectivity is checked before each load; when offline nothing is fetched, any
            // earlier rows stay in the collection, and Listingavail turns false.
            Nointernet = !CrossConnectivity.Current.IsConnected;
            if (!Nointernet)
            {
                IsBusy = true;
                // With _page back at 0 and the rows cleared, LoadNextPage fetches page 1 into the
                // same collection the view is bound to.
                _page = 0;
                Primarytaglisting.Clear();
                foreach (var item in await LoadNextPage())
                    Primarytaglisting.Add(item);
                IsBusy = false;
            }
            Listingavail = !Nointernet && Primarytaglisting.Count > 0;
            Nolisting = !Nointernet && Primarytaglisting.Count == 0;
            Filterblkavail = !Nointernet;
            NoFilterblk = Nointernet;
            // Runs on both the online and the offline path.
            UserDialogs.Instance.HideLoading();
        }

        private async Task<IEnumerable<LS_Listing_Item>> LoadNextPage()
        {
            // Page _page + 1 is requested, and _page moves on only after the call returns; if the
            // call throws, _page is unchanged and the same page is asked for next time.
            var result = await LS_ViewModel.Api.GetListing(_tagids, _cityurl, _page + 1, _sort, _opennow, _minmiles, _maxmiles);
            _page++;
            // _total is updated from every page, so OnCanLoadMore always compares against the
            // server's latest count.
            _total = result.total;
            return result.listings;
        }

        private async void Sort()
        {
            var choice = await LS_ViewModel.GetCurrentPage().DisplayActionSheet("Sort by", "Cancel", null, "Relevance", "Rating", "Distance");
            // Dismissing the sheet or choosing Cancel leaves the list and its order as they are.
            if (choice == null || choice == "Cancel")
                return;
            // "Relevance" maps to an empty sort key; the others are lower-cased, so "Rating"
            // becomes "rating". The filter copied at construction is kept.
            _sort = choice == "Relevance" ? "" : choice.ToLowerInvariant();
            await LoadListing();
        }

        /// <summary>Finds the service the user types and lists its businesses on a new listing page.</summary>
        private async void Search()
        {
            var page = LS_ViewModel.GetCurrentPage();
            var keyword = await page.DisplayPromptAsync("Search", "Which service are you looking for?");
            // An empty or blank entry does nothing.
            if (string.IsNullOrWhiteSpace(keyword))
                return;
            var matches = await LS_ViewModel.Api.Search(keyword.Trim());
            if (matches.Count == 0)
            {
                await page.DisplayAlert("Search", "No service matches '" + keyword.Trim() + "'.", "OK");
                return;
            }
            // Only the first match is used; if the keyword matches three services, the first one
            // the server returns is listed.
            LS_ViewModel.searchtag = matches[0].primarytag;
            LS_ViewModel.searchtagid = matches[0].primarytagid;
            LS_ViewModel.stagid = matches[0].primarytagid;
            // This marks the listing as a search, so the filter's Apply keeps searchtag instead of
            // setting it back to the category's tag.
            LS_Listing_Search.issearchtext = 1;
            // The filter is cleared before the push, so the new listing starts with none.
            LS_ViewModel.ClearFilter();
            await page.Navigation.PushAsync(new LS_Listing());
        }
    }
}
