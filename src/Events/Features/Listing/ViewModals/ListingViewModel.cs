/*
 * Loads a listing in two steps, banners first and then pages of events, into one growing
 * collection. The flags for the loader, the load-more arrow and the empty notice are set from what
 * has arrived. The category filter, the top-events button and search never change this instance;
 * each sets a new view model as the listing page's binding context, and its constructor starts
 * again from page 1. The three constructor arguments decide the query that every page request
 * carries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Events.Core;
using NRIApp.Events.Features.Detail.Views;
using NRIApp.Events.Features.List.Models;
using NRIApp.Events.Features.Listing.Views;
using NRIApp.Events.Features.SearchFilter.Views;
using NRIApp.Events.Services;
using NRIApp.Helpers;
using Xamarin.Forms;

namespace NRIApp.Events.Features.Listing.ViewModals
{
    /// <summary>
    /// Listing: the upcoming events of the user's city, a page at a time, with the banner strip;
    /// or those of a category, those holding a keyword, or the top events.
    /// </summary>
    public class ListingViewModel : BaseViewModel
    {
        private const string AllEvents = "All events";
        private readonly string _keyword, _category;
        private readonly bool _top;
        private int _page, _total;
        private bool _isBusy, _moreloading, _moreloadingloader, _eventlistavail, _nolist;
        private List<EventListResultCollection> _banners = new List<EventListResultCollection>();

        public ObservableCollection<EventListResultCollection> Eventslist { get; } = new ObservableCollection<EventListResultCollection>();
        public List<EventListResultCollection> Eventsbanner { get => _banners; set { SetProperty(ref _banners, value); OnPropertyChanged(nameof(Ishomebanneravail)); } }
        public bool Ishomebanneravail => Eventsbanner.Count > 0;
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public bool Moreloading { get => _moreloading; set => SetProperty(ref _moreloading, value); }
        public bool Moreloadingloader { get => _moreloadingloader; set => SetProperty(ref _moreloadingloader, value); }
        public bool Eventlistavail { get => _eventlistavail; set => SetProperty(ref _eventlistavail, value); }
        public bool Nolist { get => _nolist; set => SetProperty(ref _nolist, value); }
        /// <summary>All events: the bar with Filter and Top Events; otherwise the bar with Filter only.</summary>
        public bool Eventlist => _keyword == null && _category == null && !_top;
        public bool Eventlistother => !Eventlist;
        /// <summary>
        /// Top wins over category, and category over keyword. A keyword of 'yoga' alone gives
        /// "Results for 'yoga'", and the plain listing gives an empty tag.
        /// </summary>
        public string topeventstag => _top ? "Top Events" : _category ?? (_keyword == null ? "" : "Results for '" + _keyword + "'");

        public ICommand Loadmoreeventscommand { get; }
        public ICommand Clicktofilter { get; }
        public ICommand ClickHotevent { get; }
        public ICommand Getbannerdetailpage { get; }
        public ICommand Getdetailpage { get; }
        public ICommand Clicklistingsearch { get; }

        public ListingViewModel(string keyword = null, string category = null, bool top = false)
        {
            _keyword = keyword;
            _category = category;
            _top = top;
            Loadmoreeventscommand = new Command(async () => await LoadPage());
            Clicktofilter = new Command(Filter);
            ClickHotevent = new Command(() => Listing.Views.Listing.listingpage.BindingContext = new ListingViewModel(top: true));
            Getdetailpage = new Command<EventListResultCollection>(async item => await Application.Current.MainPage.Navigation.PushAsync(new Detail.Views.Detail(item, item.isregister)));
            // Banner cards and list cards open the same detail page, passing whether the event
            // takes registration instead of tickets.
            Getbannerdetailpage = Getdetailpage;
            Clicklistingsearch = new Command(async () => await NaviServices.Instance.PushAsync(new Listing_Search(), "Listing Search"));
            _ = Load();
        }

        private async Task Load()
        {
            IsBusy = true;
            // Banners are requested only on the plain listing. For filtered, searched or top
            // listings the list stays empty, so Ishomebanneravail stays false.
            if (Eventlist)
                Eventsbanner = await DataService.Api.GetBanners(Commonsettings.Usercityurl);
            await LoadPage();
            IsBusy = false;
        }

        /// <summary>The next page of events; the arrow that loads it shows while there are more.</summary>
        private async Task LoadPage()
        {
            // The arrow hides and the loader shows while the request runs, so the arrow is not
            // offered again until this page has arrived.
            Moreloading = false;
            Moreloadingloader = true;
            // The prefix increment makes the first call ask for page 1 and each later call ask for
            // the next page.
            var result = await DataService.Api.GetEvents(Commonsettings.Usercityurl, ++_page, _category, _keyword, _top);
            _total = result.total;
            foreach (var item in result.events)
                Eventslist.Add(item);
            Moreloadingloader = false;
            // The arrow stays while fewer events are held than the server's total. With 40 held of
            // a total of 45 it shows, and once 45 are held it hides.
            Moreloading = Eventslist.Count < _total;
            Eventlistavail = Eventslist.Count > 0;
            Nolist = !Eventlistavail;
        }

        private async void Filter()
        {
            var categories = await DataService.Api.GetCategories();
            // 'All events' is placed in front of the server's categories. Tapping outside the
            // sheet returns null and Cancel returns its own text, and both leave the listing as it
            // is.
            var choice = await Application.Current.MainPage.DisplayActionSheet("Filter by category", "Cancel", null, categories.Prepend(AllEvents).ToArray());
            if (choice == null || choice == "Cancel")
                return;
            Listing.Views.Listing.listingpage.BindingContext = new ListingViewModel(category: choice == AllEvents ? null : choice);
        }
    }
}
