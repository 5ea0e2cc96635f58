/*
 * Loads one rental ad by id into Detail and holds the contact form's fields for that ad. Loading
 * starts in the constructor without being awaited, and Responses, which is derived from Detail, is
 * raised again whenever Detail is set. Submit shows the first validation problem, or posts the
 * fields as an RTContact response, confirms with an alert and pops the form page. The checkbox
 * state lives in a plain field whose image property is raised by hand.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.Rentals.Features.List.Models;
using NRIApp.Rentals.Features.List.Services;
using NRIApp.Rentals.Features.List.Views;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Rentals.Features.List.ViewModels
{
    /// <summary>
    /// One rental ad: its details (DetailRentalList) and the form that contacts its advertiser
    /// (Contact_RT).
    /// </summary>
    public class VMRT_Detail : BaseViewModel
    {
        private const string FormTitle = "Contact Advertiser";
        private readonly string _adid;
        private RTDetail _detail;
        private bool _allowcontact;
        /// <summary>
        /// The move-in date defaults to the day the view model is built.
        /// </summary>
        private DateTime _frdate = DateTime.Today;
        /// <summary>
        /// The country code starts as "+1"; the other contact fields stay null until bound input
        /// sets them.
        /// </summary>
        private string _contactname, _contactemail, _txtrent, _countrycode = "+1", _phoneno, _contactdetail;

        /// <summary>
        /// Responses is raised here because it has no setter of its own that could notify.
        /// </summary>
        public RTDetail Detail { get => _detail; set { SetProperty(ref _detail, value); OnPropertyChanged(nameof(Responses)); } }
        /// <summary>
        /// Example: a responsecount of 1 gives "1 response", while 0 or 4 give "0 responses" or "4
        /// responses"; the text is empty until Detail is loaded.
        /// </summary>
        public string Responses => Detail == null ? "" : Detail.responsecount + (Detail.responsecount == 1 ? " response" : " responses");

        public string contactname { get => _contactname; set => SetProperty(ref _contactname, value); }
        public string ContactEmail { get => _contactemail; set => SetProperty(ref _contactemail, value); }
        public string txtrent { get => _txtrent; set => SetProperty(ref _txtrent, value); }
        public string Countrycode { get => _countrycode; set => SetProperty(ref _countrycode, value); }
        public string Phoneno { get => _phoneno; set => SetProperty(ref _phoneno, value); }
        public DateTime FrDate { get => _frdate; set => SetProperty(ref _frdate, value); }
        /// <summary>The earliest move-in date: today.</summary>
        public DateTime Mindate => DateTime.Today;
        public string ContactDetail { get => _contactdetail; set => SetProperty(ref _contactdetail, value); }
        /// <summary>
        /// Follows _allowcontact, which TCcheckcmd flips; that command raises this name by hand
        /// because the flag is a plain field.
        /// </summary>
        public string TCcheckimg => _allowcontact ? "CheckBoxChecked.png" : "CheckBoxUnChecked.png";

        public ICommand TCcheckcmd { get; }
        public ICommand ContactSubmit { get; }
        public ICommand Respondcommand { get; }

        public VMRT_Detail(string adid, int count, int favoritecount, int isifavorite)
        {
            _adid = adid;
            TCcheckcmd = new Command(() => { _allowcontact = !_allowcontact; OnPropertyChanged(nameof(TCcheckimg)); });
            ContactSubmit = new Command(Submit);
            Respondcommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new Contact_RT(_adid)));
            _ = LoadDetail();
        }

        /// <summary>
        /// Each access creates a new Refit client for the rentals API.
        /// </summary>
        private static IRentalApi Api => RestService.For<IRentalApi>(Commonsettings.ApiBaseUrl);

        private async Task LoadDetail()
        {
            Detail = await Api.GetRental(_adid);
        }

        /// <summary>What is wrong with the form, or null when it can be sent.</summary>
        private string Validate()
        {
            // Name, email and phone are checked first; an empty or whitespace message is reported
            // only when they pass.
            return ContactCheck.Problem(contactname, ContactEmail, Phoneno)
                ?? (string.IsNullOrWhiteSpace(ContactDetail) ? "Please enter your message." : null);
        }

        private async void Submit()
        {
            // Captured once, so the alerts and the final pop act on the same page even if MainPage
            // changes during the awaits.
            var page = Application.Current.MainPage;
            var error = Validate();
            if (error != null)
            {
                await page.DisplayAlert(FormTitle, error, "OK");
                return;
            }
            // Rent and phone are sent as typed; movein is formatted as a four-digit year,
            // two-digit month and two-digit day, joined by hyphens.
            await Api.Respond(_adid, new RTContact
            {
                contactname = contactname.Trim(),
                email = ContactEmail.Trim(),
                rent = txtrent,
                countrycode = Countrycode,
                phone = Phoneno,
                movein = FrDate.ToString("yyyy-MM-dd"),
                message = ContactDetail.Trim(),
                allowcontact = _allowcontact
            });
            await page.DisplayAlert(FormTitle, "Your message has been sent to the advertiser.", "OK");
            // Pops whatever page is on top of the main navigation stack after the confirmation is
            // dismissed.
            await page.Navigation.PopAsync();
        }
    }
}
