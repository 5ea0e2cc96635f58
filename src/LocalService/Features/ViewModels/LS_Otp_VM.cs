/*
 * Runs the code page for an enquiry the server holds under a pin number, and each command calls
 * the shared API with that pinno. Submit checks the typed code against the business from the
 * subclass's Enquiryid and the mobile in the static Contactnumber, then leaves both the code page
 * and the form behind it. Changing the number swaps code entry for a number panel through Otpblock
 * and IsBusy, and a successful change stores the new number in Contactnumber for later submits and
 * alerts. LS_Leadform_VM supplies the business from its static _Businessid.
 */
using System.Net;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.ViewModels
{
    /// <summary>
    /// The code page (LS_LEAD_OTP) of an enquiry to a business: the code sent to the mobile sends
    /// the enquiry; the user may have it resent, or sent to another number (the panel shown while
    /// IsBusy).
    /// </summary>
    public abstract class LS_Otp_VM : BaseViewModel
    {
        private const string PageTitle = "Verify Mobile Number";
        /// <summary>The mobile the code was sent to; the code page sets it.</summary>
        public static string Contactnumber;

        private readonly string _pinno;
        /// <summary>
        /// Otpblock starts true so the code entry shows first and the change-number panel stays
        /// hidden.
        /// </summary>
        private bool _otpblock = true, _isBusy;
        private string _leadotp, _newselectcontact = "+1", _newcontactnumber;

        public bool Otpblock { get => _otpblock; set => SetProperty(ref _otpblock, value); }
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public string LeadOTP { get => _leadotp; set => SetProperty(ref _leadotp, value); }
        public string Newselectcontact { get => _newselectcontact; set => SetProperty(ref _newselectcontact, value); }
        public string NewContactnumber { get => _newcontactnumber; set => SetProperty(ref _newcontactnumber, value); }

        public ICommand SubmitLeadotp { get; }
        public ICommand ResendOTP { get; }
        public ICommand ChangemobileNumber { get; }
        public ICommand SubmitChangeMobile { get; }

        protected LS_Otp_VM(string pinno)
        {
            _pinno = pinno;
            SubmitLeadotp = new Command(Submit);
            ResendOTP = new Command(async () =>
            {
                await LS_ViewModel.Api.ResendCode(_pinno);
                // The alert shows only if the resend call returned without throwing.
                await Alert("A new OTP has been sent to " + Contactnumber + ".");
            });
            // Hides code entry and shows the number panel; ChangeMobile reverses both only after
            // the server accepts the new number.
            ChangemobileNumber = new Command(() => { Otpblock = false; IsBusy = true; });
            SubmitChangeMobile = new Command(ChangeMobile);
        }

        /// <summary>The business that the enquiry goes to.</summary>
        protected abstract string Enquiryid { get; }

        private static System.Threading.Tasks.Task Alert(string message) =>
            LS_ViewModel.GetCurrentPage().DisplayAlert(PageTitle, message, "OK");

        private async void Submit()
        {
            if (string.IsNullOrEmpty(LeadOTP))
            {
                await Alert("Please enter the OTP.");
                return;
            }
            try
            {
                // Only a 400 answer counts as a wrong code.
                await LS_ViewModel.Api.VerifyLead(_pinno, new LS_Lead_Code { bizid = Enquiryid, mobile = Contactnumber, otp = LeadOTP });
            }
            catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.BadRequest)
            {
                await Alert("Invalid OTP. Please enter the OTP sent to " + Contactnumber + ".");
                return;
            }
            await Alert("Thank you! Your enquiry has been sent to the business.");
            // Back past the enquiry form to the page it was opened from.
            var navigation = Application.Current.MainPage.Navigation;
            // With a stack of [Listing, Leadform, OTP], the count is 3, so this removes index 1
            // (the form) and the pop then lands on Listing; it needs at least two pages on the
            // stack.
            navigation.RemovePage(navigation.NavigationStack[navigation.NavigationStack.Count - 2]);
            await navigation.PopAsync();
        }

        private async void ChangeMobile()
        {
            if (string.IsNullOrEmpty(NewContactnumber) || NewContactnumber.Length != 10)
            {
                await Alert("Please enter a 10 digit phone number.");
                return;
            }
            // With the default "+1" and "5551234567", the mobile sent is "+15551234567".
            var mobile = Newselectcontact + NewContactnumber;
            await LS_ViewModel.Api.ChangeMobile(_pinno, new LS_Lead_Code { mobile = mobile });
            // If the call throws, this line is skipped and the old number stays in use.
            Contactnumber = mobile;
            IsBusy = false;
            Otpblock = true;
            await Alert("OTP has been sent to " + mobile + ".");
        }
    }

    /// <summary>The code page of a request for a quote.</summary>
    public class LS_Leadform_VM : LS_Otp_VM
    {
        /// <summary>
        /// Enquiryid reads this when the code is submitted, so it must be set before then.
        /// </summary>
        public static string _Businessid;

        public LS_Leadform_VM(LS_LEAD_FORM llf, string pinno) : base(pinno)
        {
        }

        protected override string Enquiryid => _Businessid;
    }
}
