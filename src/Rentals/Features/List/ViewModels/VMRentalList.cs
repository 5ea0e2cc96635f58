/*
 * Pages through the rental ads of the user's city into an infinite-scroll collection, sending the
 * current sort, property type and keyword with every request. A change of sort, type or keyword,
 * and Retry, all go through LoadRentals, which starts again from page 1. Later pages come from the
 * collection's load-more callback while it holds fewer ads than the server's total. Connectivity
 * is checked before each full load, and three flags choose between the list, the empty panel and
 * the offline panel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.Rentals.Features.List.Services;
using NRIApp.Rentals.Features.List.Views;
using NRIApp.Rentals.Features.Post.Models;
using Plugin.Connectivity;
using Refit;
using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace NRIApp.Rentals.Features.List.ViewModels
{
    /// <summary>
    /// RentalList: the rental ads in the user's city, a page at a time, of the property type and
    /// with the keyword the user chose, sorted as the user chose.
    /// </summary>
    public class VMRentalList : BaseViewModel
    {
        /// <summary>
        /// Empty strings mean no sort order, any property type and no keyword.
        /// </summary>
        private string _sort = "", _type = "", _keyword = "";
        /// <summary>
        /// _page is the last page fetched, 0 before any; _total is the ad count from the server's
        /// latest reply.
        /// </summary>
        private int _page, _total;
        private bool _isBusy, _lcflistview, _nolisting, _nointernet;
        private string _availablelistcount;

        public InfiniteScrollCollection<RentalsSearch> Rentallist { get; }
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public bool lcflistview { get => _lcflistview; set => SetProperty(ref _lcflistview, value); }
        public bool Nolisting { get => _nolisting; set => SetProperty(ref _nolisting, value); }
        public bool nointernet { get => _nointernet; set => SetProperty(ref _nointernet, value); }
        public string Availablelistcount { get => _availablelistcount; set => SetProperty(ref _availablelistcount, value); }

        public ICommand TapSearchPage { get; }
        public ICommand filtercommand { get; }
        public ICommand sortbycommand { get; }
        public ICommand DetailCommand { get; }
        public ICommand Listcontactcmd { get; }
        public ICommand Retrycmd { get; }

        public VMRentalList()
        {
            // More is requested only while the list holds fewer ads than _total: for example, 40
            // held of 45 loads the next page, while 45 of 45 stops.
            Rentallist = new InfiniteScrollCollection<RentalsSearch>
            {
                OnLoadMore = LoadNextPage,
                OnCanLoadMore = () => Rentallist.Count < _total
            };
            TapSearchPage = new Command(Search);
            filtercommand = new Command(Filter);
            sortbycommand = new Command(Sort);
            DetailCommand = new Command<RentalsSearch>(async ad =>
                await Navigation.PushAsync(new DetailRentalList { BindingContext = new VMRT_Detail(ad.adid, 0, 0, 0) }));
            Listcontactcmd = new Command<RentalsSearch>(async ad => await Navigation.PushAsync(new Contact_RT(ad.adid)));
            Retrycmd = new Command(async () => await LoadRentals());
            _ = LoadRentals();
        }

        private static INavigation Navigation => Application.Current.MainPage.Navigation;
        private static Page CurrentPage => Application.Current.MainPage;

        /// <summary>The first page again; the offline panel instead when there is no network.</summary>
        private async Task LoadRentals()
        {
            // When offline, loading is skipped entirely and the current list is left in place.
            nointernet = !CrossConnectivity.Current.IsConnected;
            if (!nointernet)
            {
                IsBusy = true;
                // Reset before clearing, so that LoadNextPage asks for page 1.
                _page = 0;
                Rentallist.Clear();
                foreach (var ad in await LoadNextPage())
                    Rentallist.Add(ad);
                IsBusy = false;
                // Example: a total of 1 gives "1 rental available", and 0 gives "0 rentals
                // available".
                Availablelistcount = _total == 1 ? "1 rental available" : _total + " rentals available";
            }
            // These two flags never both hold, and both are false when offline, which leaves only
            // the offline panel showing.
            lcflistview = !nointernet && Rentallist.Count > 0;
            Nolisting = !nointernet && Rentallist.Count == 0;
        }

        private async Task<IEnumerable<RentalsSearch>> LoadNextPage()
        {
            // Requests _page + 1 and advances _page only after a reply arrives, so a failed
            // request leaves the page number unchanged.
            var result = await RestService.For<IRentalApi>(Commonsettings.ApiBaseUrl)
                .GetRentals(Commonsettings.Usercityurl, _page + 1, _sort, _type, _keyword);
            _page++;
            // Overwritten on every page, so the load-more limit follows the server's latest count.
            _total = result.total;
            return result.ROW_DS;
        }

        private async void Sort()
        {
            var choice = await CurrentPage.DisplayActionSheet("Sort by", "Cancel", null, "Newest", "Rent: Low to High", "Rent: High to Low");
            // A dismissed or cancelled sheet leaves the sort and the list as they were.
            if (choice == null || choice == "Cancel")
                return;
            // Only the two rent choices send rentasc or rentdesc; "Newest" maps to an empty sort.
            _sort = choice == "Rent: Low to High" ? "rentasc" : choice == "Rent: High to Low" ? "rentdesc" : "";
            await LoadRentals();
        }

        private async void Filter()
        {
            var choice = await CurrentPage.DisplayActionSheet("Property type", "Cancel", null, "All", "Apartment", "House", "Condo");
            if (choice == null || choice == "Cancel")
                return;
            // The chosen caption itself is sent as the type, and "All" clears it.
            _type = choice == "All" ? "" : choice;
            await LoadRentals();
        }

        private async void Search()
        {
            var keyword = await CurrentPage.DisplayPromptAsync("Search", "Search rentals by title, area or property");
            // Null means the prompt was cancelled; a blank entry instead clears the keyword once
            // trimmed.
            if (keyword == null)
                return;
            _keyword = keyword.Trim();
            await LoadRentals();
        }
    }
}
