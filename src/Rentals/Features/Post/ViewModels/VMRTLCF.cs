/*
 * Drives the two closing screens of posting a rental ad, both working on one RTResponse that
 * earlier steps filled. The first constructor serves the title and description screen:
 * SubmitDescription checks both fields, writes them into the ad, sends it with PostAd, then opens
 * LcfotpRT with the pinno from the answer. The other constructors serve that code screen, where
 * pinno keys every call: SubmitCode verifies the entered code and returns to the root page,
 * ResendOTP asks for a fresh code, and ChangeMobile sends a new number. OTPIsBusy and IsBusy
 * switch between the code panel and the change-number panel.
 */
using System;
using System.Net;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.Rentals.Features.List.Services;
using NRIApp.Rentals.Features.Post.Models;
using NRIApp.Rentals.Features.Post.Views;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Rentals.Features.Post.ViewModels
{
    /// <summary>
    /// The last steps of a new rental ad: its title and description (LcfDescription_RT), which
    /// send the ad to the server, and the code sent to the mobile (LcfotpRT), which publishes it;
    /// the code can be sent again, or to another number (the panel shown while IsBusy).
    /// </summary>
    public class VMRTLCF : BaseViewModel
    {
        private const string CodeTitle = "Verify Mobile Number";
        private readonly RTResponse _ad;
        private readonly string _pinno;
        /// <summary>
        /// The code panel shows first because OTPIsBusy starts true; ChangemobileNumber swaps to
        /// the change-number panel and ChangeMobile swaps back.
        /// </summary>
        private bool _otpIsBusy = true, _isBusy;
        private string _adtitle, _addescription, _lcfotp, _countrycode = "+1", _newcontactphone;

        public string AdTitle { get => _adtitle; set => SetProperty(ref _adtitle, value); }
        public string AdDescription { get => _addescription; set => SetProperty(ref _addescription, value); }
        public bool OTPIsBusy { get => _otpIsBusy; set => SetProperty(ref _otpIsBusy, value); }
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }
        public string LCFOTP { get => _lcfotp; set => SetProperty(ref _lcfotp, value); }
        public string Countrycode { get => _countrycode; set => SetProperty(ref _countrycode, value); }
        public string NewContactPhone { get => _newcontactphone; set => SetProperty(ref _newcontactphone, value); }

        public ICommand lcfdescrptionsubmit { get; }
        public ICommand SubmitOTPLCF { get; }
        public ICommand ResendOTP { get; }
        public ICommand ChangemobileNumber { get; }
        public ICommand SubmitChangeMobile { get; }

        /// <summary>The title and description step of an ad whose details are in res.</summary>
        public VMRTLCF(RTResponse res, DateTime Frdate, int ExpRent, int countflag)
        {
            // The arguments overwrite the ad's fields with the same meaning before anything is
            // sent.
            _ad = res;
            _ad.availablefrom = Frdate;
            _ad.ExpRent = ExpRent;
            _ad.countflag = countflag;
            // Only the description command is built here, so the code-step commands stay null on
            // this instance.
            lcfdescrptionsubmit = new Command(SubmitDescription);
        }

        /// <summary>The code step of a response (isResponseotp 1), which goes as an ad's does.</summary>
        public VMRTLCF(int isResponseotp, RTResponse res, string pinno) : this(res, pinno, "1")
        {
        }

        /// <summary>The code step of the ad waiting under pinno.</summary>
        public VMRTLCF(RTResponse res, string pinno, string n)
        {
            _ad = res;
            _pinno = pinno;
            // pinno, not the ad, identifies the pending post on the server for the verify, resend
            // and change-number calls.
            SubmitOTPLCF = new Command(SubmitCode);
            ResendOTP = new Command(async () =>
            {
                await Api.ResendCode(_pinno);
                await Alert(CodeTitle, "A new OTP has been sent to " + _ad.countrycode + _ad.mobile + ".");
            });
            ChangemobileNumber = new Command(() => { OTPIsBusy = false; IsBusy = true; });
            SubmitChangeMobile = new Command(ChangeMobile);
        }

        /// <summary>
        /// A Refit client for the rental API is built on each access.
        /// </summary>
        private static IRentalApi Api => RestService.For<IRentalApi>(Commonsettings.ApiBaseUrl);

        private static System.Threading.Tasks.Task Alert(string title, string message) =>
            Application.Current.MainPage.DisplayAlert(title, message, "OK");

        private async void SubmitDescription()
        {
            if (string.IsNullOrWhiteSpace(AdTitle))
            {
                await Alert("Ad Description", "Please enter the ad title.");
                return;
            }
            if (string.IsNullOrWhiteSpace(AdDescription))
            {
                await Alert("Ad Description", "Please enter the ad description.");
                return;
            }
            _ad.title = AdTitle.Trim();
            _ad.description = AdDescription.Trim();
            _ad.ispostdesc = "1";
            // The first row of the answer carries the pinno that the code screen needs, and the
            // user reaches that screen only after the post returns.
            var result = await Api.PostAd(_ad);
            await Application.Current.MainPage.Navigation.PushAsync(new LcfotpRT(_ad, result.ROW_DATA[0].pinno));
        }

        private async void SubmitCode()
        {
            if (string.IsNullOrEmpty(LCFOTP))
            {
                await Alert(CodeTitle, "Please enter the OTP.");
                return;
            }
            try
            {
                // Only a 400 answer counts as a wrong code; the alert names the number the code
                // went to, and the user stays on the page.
                await Api.VerifyPost(_pinno, new RTResponse { otp = LCFOTP });
            }
            catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.BadRequest)
            {
                await Alert(CodeTitle, "Invalid OTP. Please enter the OTP sent to " + _ad.countrycode + _ad.mobile + ".");
                return;
            }
            await Alert("Post Ad", "Your ad has been posted.");
            await Application.Current.MainPage.Navigation.PopToRootAsync();
        }

        private async void ChangeMobile()
        {
            // Length counts characters, so exactly ten are required, e.g. "5551234567"; the
            // country code is chosen separately and prefixed when sent.
            if (string.IsNullOrEmpty(NewContactPhone) || NewContactPhone.Length != 10)
            {
                await Alert(CodeTitle, "Please enter a 10 digit phone number.");
                return;
            }
            await Api.ChangeMobile(_pinno, new RTResponse { mobile = Countrycode + NewContactPhone });
            // The ad is updated only after the server accepts the number, so ResendOTP and the
            // invalid-code alert then name the new one.
            _ad.countrycode = Countrycode;
            _ad.mobile = NewContactPhone;
            IsBusy = false;
            OTPIsBusy = true;
            await Alert(CodeTitle, "OTP has been sent to " + Countrycode + NewContactPhone + ".");
        }
    }
}
