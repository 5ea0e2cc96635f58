/*
 * Holds the filter page's draft choices, seeded from the filter that LS_ViewModel keeps in static
 * fields, and writes them back only on Apply. On creation it fetches the service types of the
 * given tag and checks each one whose id is in the stored comma-separated tag list. The toggles
 * for open now, the two collapsible blocks and each type's box change only this object's state.
 * Apply stores the choices, pops this page and puts a fresh LS_Listing in place of the one beneath
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.Views.Listing;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.ViewModels
{
    /// <summary>
    /// LS_Listing_Filter: open now, the service types of the listed tag and a miles range; Apply
    /// hands them to LS_ViewModel and lists the businesses again.
    /// </summary>
    public class LS_Listing_Search : BaseViewModel
    {
        /// <summary>1 while the listing shows a searched tag rather than a Home category.</summary>
        public static int issearchtext = 0;

        /// <summary>
        /// _opennow has no public setter; Clickopennow flips it and announces Filteropenimg itself.
        /// </summary>
        private bool _opennow, _categoryblk, _rangeblk;
        private float _minmiles, _maxmiles;
        private List<LS_Leaftype> _leaftypes = new List<LS_Leaftype>();

        public string Filteropenimg => _opennow ? "CheckedGreen.png" : "CheckedGray.png";
        /// <summary>
        /// Setting the list also announces Isleaftypeavail, since that value is worked out from the
        /// list's count.
        /// </summary>
        public List<LS_Leaftype> Leaftypes { get => _leaftypes; set { SetProperty(ref _leaftypes, value); OnPropertyChanged(nameof(Isleaftypeavail)); } }
        public bool Isleaftypeavail => Leaftypes.Count > 0;
        public bool Categoryblk { get => _categoryblk; set { SetProperty(ref _categoryblk, value); OnPropertyChanged(nameof(Categoryimg)); } }
        public string Categoryimg => Categoryblk ? "uparrowGrey.png" : "downarrowGrey.png";
        public bool Rangeblk { get => _rangeblk; set { SetProperty(ref _rangeblk, value); OnPropertyChanged(nameof(Priceimg)); } }
        public string Priceimg => Rangeblk ? "uparrowGrey.png" : "downarrowGrey.png";
        public float Minmiles { get => _minmiles; set => SetProperty(ref _minmiles, value); }
        public float Maxmiles { get => _maxmiles; set => SetProperty(ref _maxmiles, value); }

        public ICommand Backbtncommand { get; }
        public ICommand Resetcommand { get; }
        public ICommand Clickopennow { get; }
        public ICommand Categoryclick { get; }
        public ICommand Leaftypeclick { get; }
        public ICommand Rangeclick { get; }
        public ICommand ListingFilterClick { get; }

        public LS_Listing_Search(string stagid, string mode, string flag)
        {
            // These are copies, so leaving by Back writes nothing to LS_ViewModel and the stored
            // filter stays as it was.
            _opennow = LS_ViewModel.filteropennow;
            _minmiles = LS_ViewModel.filterminmiles;
            _maxmiles = LS_ViewModel.filtermaxmiles;
            Backbtncommand = new Command(async () => await Application.Current.MainPage.Navigation.PopAsync());
            Resetcommand = new Command(Reset);
            Clickopennow = new Command(() => { _opennow = !_opennow; OnPropertyChanged(nameof(Filteropenimg)); });
            Categoryclick = new Command(() => Categoryblk = !Categoryblk);
            Leaftypeclick = new Command<LS_Leaftype>(leaftype => leaftype.ischecked = !leaftype.ischecked);
            Rangeclick = new Command(() => Rangeblk = !Rangeblk);
            ListingFilterClick = new Command(Apply);
            // Not awaited: the page shows at once and the types appear when the call returns.
            _ = LoadLeaftypes(stagid);
        }

        private async Task LoadLeaftypes(string stagid)
        {
            var leaftypes = await LS_ViewModel.Api.GetServiceTypes(stagid);
            // For example, "12,15" splits to "12" and "15", so types 12 and 15 start checked; an
            // empty string splits to one empty entry, which checks only a type whose tagid is
            // empty.
            var chosen = LS_ViewModel.filterprimarytagid.Split(',');
            foreach (var leaftype in leaftypes)
                leaftype.ischecked = chosen.Contains(leaftype.tagid);
            Leaftypes = leaftypes;
        }

        private void Reset()
        {
            _opennow = false;
            OnPropertyChanged(nameof(Filteropenimg));
            foreach (var leaftype in Leaftypes)
                leaftype.ischecked = false;
            Minmiles = 0;
            // Reset opens the range to its full span, from 0 up to LS_ViewModel.MaxMiles, rather
            // than to zero.
            Maxmiles = LS_ViewModel.MaxMiles;
        }

        /// <summary>Keeps the choices and replaces the listing under this page with a new one that reads them.</summary>
        private async void Apply()
        {
            LS_ViewModel.filteropennow = _opennow;
            // Checked ids are joined with commas; with types 12 and 15 checked this gives "12,15",
            // and with none checked it gives an empty string.
            LS_ViewModel.filterprimarytagid = string.Join(",", Leaftypes.Where(l => l.ischecked).Select(l => l.tagid));
            // The casts drop the fraction, so a slider value of 7.9 is stored as 7.
            LS_ViewModel.filterminmiles = (int)Minmiles;
            LS_ViewModel.filtermaxmiles = (int)Maxmiles;
            // Unless the listing came from a search, the search tag goes back to the category's
            // tag.
            if (issearchtext != 1)
                LS_ViewModel.searchtag = LS_ViewModel.primarytag;
            var navigation = Application.Current.MainPage.Navigation;
            // The pop comes first, so the page captured next is the listing that was under the
            // filter. The new LS_Listing is pushed above it and the old one is then removed, so
            // the stack holds one listing, not two.
            await navigation.PopAsync();
            var listing = LS_ViewModel.GetCurrentPage();
            await navigation.PushAsync(new LS_Listing());
            navigation.RemovePage(listing);
        }
    }
}
