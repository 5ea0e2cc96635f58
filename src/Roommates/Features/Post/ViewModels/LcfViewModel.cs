/*
 * Collects the choices step of a new roommate ad. LoadLists fetches the pick lists once and wraps
 * each string in an LcfChoice subclass. A Tapon command sets _popup to a list's property name, the
 * visibility flags compare against it, and a Select command records the item, checks it alone in
 * its list and closes the popup. Gender works the same way through radio images. Next validates
 * every choice and passes Login1.Required, then writes the choices into the draft Postfirst, posts
 * it and opens PostDescription with the ad id the server returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.AppStart;
using NRIApp.Helpers;
using NRIApp.Roommates.Contracts;
using NRIApp.Roommates.Features.Post.Models;
using NRIApp.Roommates.Features.Post.Services;
using NRIApp.Roommates.Features.Post.Views;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Roommates.Features.Post.ViewModels
{
    /// <summary>A choice of one of lcf's pick lists, checked when chosen.</summary>
    public abstract class LcfChoice : BaseViewModel
    {
        private bool _selected;

        /// <summary>
        /// Raises checkimage only when the value actually changes, so checking an already checked
        /// item sends nothing.
        /// </summary>
        public bool selected { get => _selected; set { if (SetProperty(ref _selected, value)) OnPropertyChanged(nameof(checkimage)); } }
        public string checkimage => selected ? "CheckedGreen.png" : "CheckedGray.png";
        /// <summary>
        /// Gives the four page labels and Next one way to read any choice's text.
        /// </summary>
        public abstract string Text { get; }
    }

    public class RentRange : LcfChoice { public string rentamt { get; set; } public override string Text => rentamt; }
    public class PriceMode : LcfChoice { public string pricemode { get; set; } public override string Text => pricemode; }
    public class StayPeriod : LcfChoice { public string stayperiodtxt { get; set; } public override string Text => stayperiodtxt; }
    public class Accomodate : LcfChoice { public string accomodatecnt { get; set; } public override string Text => accomodatecnt; }
    public class BathType : LcfChoice { public string attachedbath { get; set; } public override string Text => attachedbath; }

    /// <summary>
    /// lcf: the move-in date, preferred gender, rent and the four choices made from popup lists
    /// of a new roommate ad; Next keeps them on the server and goes on to the description.
    /// </summary>
    public class LcfViewModel : BaseViewModel, ILcfViewModel
    {
        private const string PageTitle = "Post a Roommates ad";
        /// <summary>
        /// Taken from VMCategory.Draft once, at construction; Next writes this step's fields into
        /// it and posts the whole object.
        /// </summary>
        private readonly Postfirst _post = VMCategory.Draft;
        private DateTime _frdate = DateTime.Today;
        /// <summary>
        /// _popup holds the property name of the list on show, or null when none is.
        /// </summary>
        private string _gender, _txtrent, _popup;
        private PriceMode _pricemode;
        private StayPeriod _stayperiod;
        private Accomodate _accomodate;
        private BathType _bathtype;
        private List<RentRange> _rents = new List<RentRange>();
        private List<PriceMode> _pricemodes = new List<PriceMode>();
        private List<StayPeriod> _stayperiods = new List<StayPeriod>();
        private List<Accomodate> _accomodates = new List<Accomodate>();
        private List<BathType> _bathtypes = new List<BathType>();

        public DateTime FrDate { get => _frdate; set => SetProperty(ref _frdate, value); }
        /// <summary>The earliest move-in date: today.</summary>
        public DateTime Mindate => DateTime.Today;
        public string MaleImg => Radio("Male");
        public string FeMaleImg => Radio("Female");
        public string AnyImg => Radio("Any");
        public string txtrent { get => _txtrent; set => SetProperty(ref _txtrent, value); }
        /// <summary>
        /// Shows placeholder text until a choice is made; closing the popup refreshes it.
        /// </summary>
        public string pricemodetxt => _pricemode?.Text ?? "Price mode";
        public string leasetypetxt => _stayperiod?.Text ?? "Stay period";
        public string accomodatestxt => _accomodate?.Text ?? "Accommodates";
        public string attachedbathtxt => _bathtype?.Text ?? "Attached bath";

        /// <summary>
        /// All five flags compare the same field, so at most one popup shows at a time.
        /// </summary>
        public bool contentviewvisible => _popup != null;
        public bool selectrentvisible => _popup == nameof(Rentrangelist);
        public bool pricemodevisible => _popup == nameof(pricemodelistdata);
        public bool stayperiodvisible => _popup == nameof(stayperiodlistdata);
        public bool accomodatesvisible => _popup == nameof(accomodatelistdata);
        public bool attachedbathvisible => _popup == nameof(attachbathlistdata);
        public List<RentRange> Rentrangelist { get => _rents; set => SetProperty(ref _rents, value); }
        public List<PriceMode> pricemodelistdata { get => _pricemodes; set => SetProperty(ref _pricemodes, value); }
        public List<StayPeriod> stayperiodlistdata { get => _stayperiods; set => SetProperty(ref _stayperiods, value); }
        public List<Accomodate> accomodatelistdata { get => _accomodates; set => SetProperty(ref _accomodates, value); }
        public List<BathType> attachbathlistdata { get => _bathtypes; set => SetProperty(ref _bathtypes, value); }

        public ICommand GenderMaleCommand { get; }
        public ICommand GenderFemaleCommand { get; }
        public ICommand GenderAnyCommand { get; }
        public ICommand Taponpricemode { get; }
        public ICommand Taponstayperiod { get; }
        public ICommand Taponaccomodates { get; }
        public ICommand Taponattachedbathtype { get; }
        public ICommand Selectrent { get; }
        public ICommand Selectpricemode { get; }
        public ICommand Selectstayperiod { get; }
        public ICommand Selectaccomodate { get; }
        public ICommand Selectbathtype { get; }
        public ICommand ContentViewTap { get; }
        /// <summary>A tap inside the popup stays there (the overlay around it closes it).</summary>
        public ICommand PopupContentTap { get; } = new Command(() => { });
        public ICommand lcfcmdnext { get; }

        public LcfViewModel()
        {
            GenderMaleCommand = new Command(() => Gender("Male"));
            GenderFemaleCommand = new Command(() => Gender("Female"));
            GenderAnyCommand = new Command(() => Gender("Any"));
            Taponpricemode = new Command(() => Popup(nameof(pricemodelistdata)));
            Taponstayperiod = new Command(() => Popup(nameof(stayperiodlistdata)));
            Taponaccomodates = new Command(() => Popup(nameof(accomodatelistdata)));
            Taponattachedbathtype = new Command(() => Popup(nameof(attachbathlistdata)));
            // The rent choice only fills the rent text, and Next parses that text, not the item.
            Selectrent = new Command<RentRange>(item => { txtrent = item.rentamt; Choose(Rentrangelist, item); });
            Selectpricemode = new Command<PriceMode>(item => { _pricemode = item; Choose(pricemodelistdata, item); });
            Selectstayperiod = new Command<StayPeriod>(item => { _stayperiod = item; Choose(stayperiodlistdata, item); });
            Selectaccomodate = new Command<Accomodate>(item => { _accomodate = item; Choose(accomodatelistdata, item); });
            Selectbathtype = new Command<BathType>(item => { _bathtype = item; Choose(attachbathlistdata, item); });
            // A tap on the overlay closes any popup without choosing.
            ContentViewTap = new Command(() => Popup(null));
            lcfcmdnext = new Command(Next);
            // Loading starts without awaiting, and the lists stay empty until the answer arrives.
            _ = LoadLists();
        }

        private static IRoommatePostApi Api => RestService.For<IRoommatePostApi>(Commonsettings.ApiBaseUrl);

        private async Task LoadLists()
        {
            var lists = await Api.GetLcfLists();
            // Each list replaces its empty default, and each string becomes a choice whose Text is
            // that string.
            Rentrangelist = lists.rents.Select(t => new RentRange { rentamt = t }).ToList();
            pricemodelistdata = lists.pricemodes.Select(t => new PriceMode { pricemode = t }).ToList();
            stayperiodlistdata = lists.stayperiods.Select(t => new StayPeriod { stayperiodtxt = t }).ToList();
            accomodatelistdata = lists.accommodates.Select(t => new Accomodate { accomodatecnt = t }).ToList();
            attachbathlistdata = lists.bathtypes.Select(t => new BathType { attachedbath = t }).ToList();
        }

        /// <summary>
        /// With no gender chosen, every radio shows unchecked.
        /// </summary>
        private string Radio(string gender) => _gender == gender ? "RadioChecked.png" : "RadioUnChecked.png";

        private void Gender(string gender)
        {
            _gender = gender;
            // All three images depend on _gender, so all three are refreshed.
            OnPropertyChanged(nameof(MaleImg));
            OnPropertyChanged(nameof(FeMaleImg));
            OnPropertyChanged(nameof(AnyImg));
        }

        /// <summary>Shows the popup of one list (by its property's name), or closes it (null).</summary>
        private void Popup(string list)
        {
            _popup = list;
            // A null name refreshes every binding, so the visibility flags and the four choice
            // labels update together.
            OnPropertyChanged(null);
        }

        /// <summary>Checks the chosen item of its list and closes the popup; the choice's text then shows on the page.</summary>
        private void Choose<T>(List<T> items, T chosen) where T : LcfChoice
        {
            // Reference equality checks the chosen item and unchecks every other, leaving one
            // checked item per list.
            items.ForEach(item => item.selected = item == chosen);
            Popup(null);
        }

        private async void Next()
        {
            // A failed parse leaves rent at 0: empty text or "abc" gives 0 and "-5" gives -5, and
            // both fail the rent check below.
            int.TryParse(txtrent, out int rent);
            // Checks run in page order and only the first failure is shown. For example, with a
            // gender chosen but no rent, the rent message appears even if the lists are also
            // unpicked.
            var error = _gender == null ? "Please select the preferred gender."
                : rent <= 0 ? "Please enter the expected rent."
                : _pricemode == null ? "Please select the price mode."
                : _stayperiod == null ? "Please select the stay period."
                : _accomodate == null ? "Please select how many it accommodates."
                : _bathtype == null ? "Please select the bath type." : null;
            if (error != null)
            {
                await Application.Current.MainPage.DisplayAlert(PageTitle, error, "OK");
                return;
            }
            // Sign-in is asked for only after the choices pass; if Required returns false, nothing
            // is written or sent.
            if (!await Login1.Required())
                return;
            _post.movein = FrDate;
            _post.gender = _gender;
            _post.rent = rent;
            _post.pricemode = _pricemode.Text;
            _post.stayperiod = _stayperiod.Text;
            _post.accommodates = _accomodate.Text;
            _post.bathtype = _bathtype.Text;
            // agentid is the signed-in user's id, and it is parsed back to an int for
            // PostDescription.
            _post.agentid = Commonsettings.UserPid;
            var result = await Api.PostChoices(_post);
            // The first row of the answer gives the new ad's id; "lcf" is passed as it stands.
            await Application.Current.MainPage.Navigation.PushAsync(new PostDescription(_post, result.ROW_DATA[0].adid, int.Parse(_post.agentid), "lcf"));
        }
    }
}
