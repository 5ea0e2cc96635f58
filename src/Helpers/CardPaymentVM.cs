/*
 * Holds and checks the card and billing state of a payment form. The expiry month and year come
 * from fixed lists: a pick command shows a list, and a select command ticks one item, stores it
 * and hides the list. Typing a billing city searches the server for matches; choosing a match
 * stores the city, clears the matches and loads street suggestions, and choosing a street fills
 * Billingaddress. Derived classes read the choices through the protected members and call
 * CheckCard, which returns the first missing piece as a message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>A month or a year of a card's expiry, as the payment pages list them.</summary>
    public class ExpiryItem : BaseViewModel
    {
        private bool _selected;

        /// <summary>
        /// The month number (1 to 12) or the full year; the protected Expirymonth and Expiryyear
        /// expose it.
        /// </summary>
        public int value { get; set; }
        public string months { get; set; }
        public string monthname => months;
        public string years { get; set; }

        public bool selected
        {
            get { return _selected; }
            // Raising checkimage as well makes a bound image switch between the green and gray
            // check when the item is ticked or unticked.
            set { if (SetProperty(ref _selected, value)) OnPropertyChanged(nameof(checkimage)); }
        }

        public string checkimage => selected ? "CheckedGreen.png" : "CheckedGray.png";
    }

    public class BillingCity
    {
        public string cityurl { get; set; }
        public string citystatecode { get; set; }
    }

    public class BillingPlace
    {
        public string Description { get; set; }
    }

    public interface IBillingApi
    {
        /// <summary>
        /// The keyword has no route placeholder, so Refit sends it as a query parameter.
        /// </summary>
        [Get("/cities")]
        Task<List<BillingCity>> GetCities(string keyword);

        /// <summary>Street address suggestions in a city.</summary>
        [Get("/places")]
        Task<List<BillingPlace>> GetPlaces(string cityurl);
    }

    /// <summary>
    /// The card and billing part of the payment pages: the expiry month and year chosen from
    /// lists, the billing city found as the user types it, and the street chosen from the
    /// suggestions for that city.
    /// </summary>
    public class CardPaymentVM : BaseViewModel
    {
        private ExpiryItem _month, _year;
        private BillingCity _city;
        private bool _monthsvisible, _yearsvisible;
        private string _billingcity, _billingaddress;
        private List<BillingCity> _cities = new List<BillingCity>();
        private List<BillingPlace> _addresses = new List<BillingPlace>();

        /// <summary>
        /// Twelve items whose names come from the invariant culture, so the list reads "January" to
        /// "December" whatever the device's language.
        /// </summary>
        public List<ExpiryItem> Months { get; } = Enumerable.Range(1, 12)
            .Select(m => new ExpiryItem { value = m, months = CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(m) }).ToList();
        /// <summary>
        /// Eleven years starting at the current one; for a current year Y the list runs from Y to
        /// Y+10.
        /// </summary>
        public List<ExpiryItem> Years { get; } = Enumerable.Range(DateTime.Today.Year, 11)
            .Select(y => new ExpiryItem { value = y, years = y.ToString() }).ToList();
        public bool Monthsvisible { get => _monthsvisible; set => SetProperty(ref _monthsvisible, value); }
        public bool Yearsvisible { get => _yearsvisible; set => SetProperty(ref _yearsvisible, value); }
        /// <summary>
        /// Shows the placeholder until a month is chosen, then the chosen month's name.
        /// </summary>
        public string Expirymonthtext => _month?.months ?? "Expiry month";
        public string Expiryyeartext => _year?.years ?? "Expiry year";

        /// <summary>The billing city as typed; each change looks for the cities it starts.</summary>
        public string Billingcity
        {
            get { return _billingcity; }
            set
            {
                // The second test stops a search when LocationCmd writes the chosen city's
                // citystatecode back into the text, so the chosen city is kept; any other typed
                // change forgets the chosen city and searches again.
                if (!SetProperty(ref _billingcity, value) || _city?.citystatecode == value)
                    return;
                _city = null;
                // The search is not awaited, so the setter returns at once and FindCities updates
                // Cities when the reply arrives.
                _ = FindCities(value);
            }
        }

        public List<BillingCity> Cities { get => _cities; set => SetProperty(ref _cities, value); }
        public List<BillingPlace> Addresses { get => _addresses; set => SetProperty(ref _addresses, value); }
        public string Billingaddress { get => _billingaddress; set => SetProperty(ref _billingaddress, value); }

        public ICommand pickexpirymonth { get; }
        public ICommand pickexpiryyear { get; }
        public ICommand selectexpirymonth { get; }
        public ICommand selectexpiryyear { get; }
        public ICommand LocationCmd { get; }
        public ICommand Selectgoogleaddress { get; }

        public CardPaymentVM()
        {
            pickexpirymonth = new Command(() => Monthsvisible = true);
            pickexpiryyear = new Command(() => Yearsvisible = true);
            selectexpirymonth = new Command<ExpiryItem>(month => { _month = Select(Months, month); Monthsvisible = false; OnPropertyChanged(nameof(Expirymonthtext)); });
            selectexpiryyear = new Command<ExpiryItem>(year => { _year = Select(Years, year); Yearsvisible = false; OnPropertyChanged(nameof(Expiryyeartext)); });
            LocationCmd = new Command<BillingCity>(async city =>
            {
                // _city must be set before Billingcity, so that the setter's guard sees a match
                // and neither clears it nor starts a search.
                _city = city;
                Billingcity = city.citystatecode;
                // An empty list hides the city matches once one has been chosen.
                Cities = new List<BillingCity>();
                Addresses = await Api.GetPlaces(city.cityurl);
            });
            // Clearing Addresses closes the street suggestions once one is taken.
            Selectgoogleaddress = new Command<BillingPlace>(place => { Billingaddress = place.Description; Addresses = new List<BillingPlace>(); });
        }

        /// <summary>
        /// Builds a new Refit client on each use, so it takes ApiBaseUrl as it is at that moment.
        /// </summary>
        private static IBillingApi Api => RestService.For<IBillingApi>(Commonsettings.ApiBaseUrl);

        private static ExpiryItem Select(List<ExpiryItem> items, ExpiryItem chosen)
        {
            // Ticks only the chosen item and unticks the rest, comparing by reference, so at most
            // one item in the list shows the green check.
            items.ForEach(item => item.selected = item == chosen);
            return chosen;
        }

        private async Task FindCities(string keyword)
        {
            // Blank text clears the list without calling the server.
            var cities = string.IsNullOrWhiteSpace(keyword) ? new List<BillingCity>() : await Api.GetCities(keyword);
            // Drops a reply whose keyword is no longer the current text; if "Da" is answered after
            // the user has typed "Dal", only the "Dal" reply fills Cities.
            if (keyword == Billingcity)
                Cities = cities;
        }

        /// <summary>
        /// 0 stands for "not chosen" in Expirymonth and Expiryyear.
        /// </summary>
        protected int Expirymonth => _month?.value ?? 0;
        protected int Expiryyear => _year?.value ?? 0;
        protected string Billingcityurl => _city?.cityurl;

        /// <summary>What a form with the card's number and CVV and its holder's contact lacks, or null when it is complete.</summary>
        protected string CheckCard(string cardnumber, string cvv, string name, string email, string phone)
        {
            // Exactly 16 digits; "1234" fails on length and "1234 5678 9012 3" fails on its space.
            if (string.IsNullOrEmpty(cardnumber) || cardnumber.Length != 16 || !cardnumber.All(char.IsDigit))
                return "Please enter the 16-digit card number.";
            if (string.IsNullOrEmpty(cvv) || cvv.Length < 3 || !cvv.All(char.IsDigit))
                return "Please enter the card's CVV.";
            // The checks run in order and return the first problem found: number, CVV, expiry
            // month, expiry year, billing city, then name, email and phone.
            return CheckCard() ?? ContactCheck.Problem(name, email, phone);
        }

        /// <summary>What the card and billing part lacks, or null when it is complete.</summary>
        protected string CheckCard()
        {
            if (_month == null)
                return "Please select the card's expiry month.";
            if (_year == null)
                return "Please select the card's expiry year.";
            if (_city == null)
                return "Please choose the billing city.";
            return null;
        }
    }
}
