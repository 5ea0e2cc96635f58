/*
 * Backs three roommate screens for one ad, and the constructor used decides which one. The
 * four-argument constructor loads the ad for DetailRMList. The three-argument one turns
 * Countrycode into the list of codes and loads the report reasons. Both go through the private
 * constructor, which records the ad id and builds every command. From the detail screen,
 * Respondcommand and Reportcommand push Contact_RM and Report_RM, each with its own instance for
 * the same ad. Submit and SubmitReport validate their form, stop with an alert at the first
 * problem, then post an RMContact and pop back after a confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.Roommates.Features.List.Models;
using NRIApp.Roommates.Features.List.Services;
using NRIApp.Roommates.Features.List.Views;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Roommates.Features.List.ViewModels
{
    /// <summary>
    /// One roommate ad: its details (DetailRMList), the form that contacts its advertiser
    /// (Contact_RM) and the report of the ad (Report_RM).
    /// </summary>
    public class VM_Detail : BaseViewModel
    {
        private const string FormTitle = "Contact Advertiser", ReportTitle = "Report this ad", NoReason = "Select a reason";
        private readonly string _adid;
        private RMDetail _detail;
        private bool _allowcontact, _isVisibleReportList;
        private DateTime _frdate = DateTime.Today;
        private object _countrycode = "+1";
        private string _contactname, _contactemail, _txtrent, _phoneno, _contactdetail;
        /// <summary>
        /// Reportlist starts as placeholder text until a reason is picked.
        /// </summary>
        private string _reportlist = NoReason, _reportemail, _flagreason, _selectcountry = "+1";
        private List<RMReportReason> _listofreports = new List<RMReportReason>();

        /// <summary>
        /// Setting Detail also refreshes Responses, which is computed from it.
        /// </summary>
        public RMDetail Detail { get => _detail; set { SetProperty(ref _detail, value); OnPropertyChanged(nameof(Responses)); } }
        /// <summary>
        /// Reads e.g. "1 response" or "3 responses", and empty text until the ad has loaded.
        /// </summary>
        public string Responses => Detail == null ? "" : Detail.responsecount + (Detail.responsecount == 1 ? " response" : " responses");

        public string contactname { get => _contactname; set => SetProperty(ref _contactname, value); }
        public string ContactEmail { get => _contactemail; set => SetProperty(ref _contactemail, value); }
        public string txtrent { get => _txtrent; set => SetProperty(ref _txtrent, value); }
        /// <summary>The chosen country code on the contact form; the codes to choose from on the report page.</summary>
        public object Countrycode { get => _countrycode; set => SetProperty(ref _countrycode, value); }
        public string Phoneno { get => _phoneno; set => SetProperty(ref _phoneno, value); }
        public DateTime FrDate { get => _frdate; set => SetProperty(ref _frdate, value); }
        /// <summary>The earliest move-in date: today.</summary>
        public DateTime Mindate => DateTime.Today;
        public string ContactDetail { get => _contactdetail; set => SetProperty(ref _contactdetail, value); }
        /// <summary>
        /// Raised by TCcheckcmd, which flips _allowcontact; the flag is sent with the response.
        /// </summary>
        public string TCcheckimg => _allowcontact ? "CheckBoxChecked.png" : "CheckBoxUnChecked.png";

        public string Reportlist { get => _reportlist; set => SetProperty(ref _reportlist, value); }
        public bool IsVisibleReportList { get => _isVisibleReportList; set => SetProperty(ref _isVisibleReportList, value); }
        public List<RMReportReason> Listofreports { get => _listofreports; set => SetProperty(ref _listofreports, value); }
        public string ReportEmail { get => _reportemail; set => SetProperty(ref _reportemail, value); }
        public string FlagReason { get => _flagreason; set => SetProperty(ref _flagreason, value); }
        public string Selectcountry { get => _selectcountry; set => SetProperty(ref _selectcountry, value); }

        public ICommand TCcheckcmd { get; }
        public ICommand ContactSubmit { get; }
        public ICommand Respondcommand { get; }
        public ICommand Reportcommand { get; }
        public ICommand TapOnReportEntry { get; }
        public ICommand selectreport { get; }
        public ICommand CloseFlagpage { get; }
        public ICommand Reportsubmitcmd { get; }

        /// <summary>The ad's details and its contact form.</summary>
        public VM_Detail(string adid, int currCity, int currSchool, int currStar) : this(adid)
        {
            // Loading starts without awaiting, so the page appears at once and Detail fills in
            // when the answer arrives.
            _ = LoadDetail();
        }

        /// <summary>The report of the ad.</summary>
        public VM_Detail(string id, int startcount, int page) : this(id)
        {
            Countrycode = new List<string> { "+1", "+91" };
            _ = LoadReasons();
        }

        private VM_Detail(string adid)
        {
            _adid = adid;
            // Commands are built for every screen, whichever one the instance backs.
            TCcheckcmd = new Command(() => { _allowcontact = !_allowcontact; OnPropertyChanged(nameof(TCcheckimg)); });
            ContactSubmit = new Command(Submit);
            Respondcommand = new Command(async () => await Navigation.PushAsync(new Contact_RM(_adid)));
            Reportcommand = new Command(async () => await Navigation.PushAsync(new Report_RM(_adid)));
            TapOnReportEntry = new Command(taponreportentry);
            // Picking a reason stores its text and hides the list again.
            selectreport = new Command<RMReportReason>(reason => { Reportlist = reason.reportlist; IsVisibleReportList = false; });
            CloseFlagpage = new Command(async () => await Navigation.PopAsync());
            Reportsubmitcmd = new Command(SubmitReport);
        }

        /// <summary>
        /// Looked up on each use, so it follows whatever page is MainPage at that moment.
        /// </summary>
        private static INavigation Navigation => Application.Current.MainPage.Navigation;
        private static IRoommateApi Api => RestService.For<IRoommateApi>(Commonsettings.ApiBaseUrl);

        /// <summary>Opens the list of reasons.</summary>
        public void taponreportentry()
        {
            IsVisibleReportList = true;
        }

        private async Task LoadDetail()
        {
            Detail = await Api.GetRoommate(_adid);
        }

        private async Task LoadReasons()
        {
            Listofreports = await Api.GetReportReasons();
        }

        private async void Submit()
        {
            // The contact checks come first, and the message is checked only if they pass.
            var error = ContactCheck.Problem(contactname, ContactEmail, Phoneno)
                ?? (string.IsNullOrWhiteSpace(ContactDetail) ? "Please enter your message." : null);
            if (error != null)
            {
                await Application.Current.MainPage.DisplayAlert(FormTitle, error, "OK");
                return;
            }
            // The country code is cast from Countrycode, which on this form holds the chosen
            // string. The move-in date is sent as year-month-day with four, two and two digits.
            await Api.Respond(_adid, new RMContact
            {
                contactname = contactname.Trim(),
                email = ContactEmail.Trim(),
                rent = txtrent,
                countrycode = (string)Countrycode,
                phone = Phoneno,
                movein = FrDate.ToString("yyyy-MM-dd"),
                message = ContactDetail.Trim(),
                allowcontact = _allowcontact
            });
            await Application.Current.MainPage.DisplayAlert(FormTitle, "Your message has been sent to the advertiser.", "OK");
            await Navigation.PopAsync();
        }

        private async void SubmitReport()
        {
            // A reason counts only if Reportlist matches a loaded reason, so the placeholder
            // fails, and every attempt fails before the reasons load. The phone number needs
            // exactly ten characters.
            var error = !Listofreports.Any(r => r.reportlist == Reportlist) ? "Please select a reason for reporting this ad."
                : !Behaviors.EmailValidatorBehavior.IsValidEmail(ReportEmail) ? "Please enter a valid email."
                : string.IsNullOrEmpty(Phoneno) || Phoneno.Length != 10 ? "Please enter a 10 digit phone number." : null;
            if (error != null)
            {
                await Application.Current.MainPage.DisplayAlert(ReportTitle, error, "OK");
                return;
            }
            // The code sent comes from Selectcountry, not Countrycode, because on this page
            // Countrycode holds the list itself.
            await Api.Report(_adid, new RMContact { reason = Reportlist, email = ReportEmail.Trim(), message = FlagReason, countrycode = Selectcountry, phone = Phoneno });
            await Application.Current.MainPage.DisplayAlert(ReportTitle, "Thank you. The ad has been reported.", "OK");
            await Navigation.PopAsync();
        }
    }
}
