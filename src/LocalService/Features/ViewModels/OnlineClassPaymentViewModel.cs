/*
 * Runs the checkout of an online class's batch. Open makes sure the user is signed in, stores the
 * class and batch in static fields and pushes the page. The page's appearing command fetches the
 * amounts; applying or removing a referral code fetches them again, with or without the code.
 * Every amount property reads from the last fetched LS_Checkout, and a successful fetch raises
 * change for all properties at once. Placing the order checks the card, then sends the class,
 * batch, user, accepted code and billing details, and reports whether the payment went through.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.AppStart;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.Views.Detail;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.ViewModels
{
    /// <summary>
    /// The checkout of an online class's batch (OnlineClassPayment): the order's amounts from the
    /// server, a referral code that lowers them, the card and billing details, and the order,
    /// which the payment gateway is asked to charge.
    /// </summary>
    public class OnlineClassPaymentViewModel : CardPaymentVM
    {
        private const string PageTitle = "Checkout";
        /// <summary>The class and the batch that the checkout books.</summary>
        public static string classid, timingid;

        private readonly Page _page;
        private LS_Checkout _amounts;
        /// <summary>
        /// _code is the referral code the current amounts were fetched with, empty for none.
        /// _referralcode is whatever the user has typed.
        /// </summary>
        private string _code = "", _referralcode;
        private bool _isBusy, _isCheckoutVisible;

        public string username => Application.Current.Properties.TryGetValue("user_name", out object name) ? (string)name : "";
        public bool isCheckoutVisible { get => _isCheckoutVisible; set => SetProperty(ref _isCheckoutVisible, value); }
        /// <summary>
        /// Raising enablePlaceorder here keeps the order button disabled while an order is being
        /// sent.
        /// </summary>
        public bool IsBusy { get => _isBusy; set { if (SetProperty(ref _isBusy, value)) OnPropertyChanged(nameof(enablePlaceorder)); } }
        public bool enablePlaceorder => isCheckoutVisible && !IsBusy;
        public string ReferralCode { get => _referralcode; set => SetProperty(ref _referralcode, value); }

        public List<LS_OrderItem> orderitems => _amounts?.orderitems;
        public decimal displayshippingamount => _amounts?.shipping ?? 0;
        public string ConvenienceFeeLabel => _amounts?.feelabel;
        public decimal ConvenienceFee => _amounts?.fee ?? 0;
        public decimal displayTaxamount => _amounts?.tax ?? 0;
        public bool discountvisible => false;
        public decimal displaydiscountamount => 0;
        public bool promotionvisible => false;
        public decimal displaypromotionamount => 0;
        /// <summary>
        /// The referral rows and the remove button follow _code, so they appear only once a fetch
        /// has accepted a code, not while one is merely typed.
        /// </summary>
        public bool refvisible => _code.Length > 0;
        public decimal displayrefererdiscount => _amounts?.referral ?? 0;
        public decimal displaytotalamount => _amounts?.total ?? 0;
        public bool ApplyreffButtonvisible => !refvisible;
        public bool refbuttonvisible => refvisible;
        public bool ApplybuttonVisible => false;

        public ICommand VMPageAppearingCommand { get; }
        public ICommand ApplyrefcodeCommand { get; }
        public ICommand RemoverefcodeCommand { get; }
        public ICommand PlaceorderCommand { get; }

        public OnlineClassPaymentViewModel(Page page)
        {
            _page = page;
            VMPageAppearingCommand = new Command(async () =>
            {
                // Fetches only until the first fetch succeeds, so coming back to the page does not
                // drop a code that is already applied.
                if (!isCheckoutVisible)
                    await LoadAmounts("");
            });
            ApplyrefcodeCommand = new Command(async () =>
            {
                if (string.IsNullOrWhiteSpace(ReferralCode))
                    await _page.DisplayAlert(PageTitle, "Please enter a discount code.", "OK");
                else
                    await LoadAmounts(ReferralCode.Trim());
            });
            RemoverefcodeCommand = new Command(async () =>
            {
                ReferralCode = "";
                await LoadAmounts("");
            });
            PlaceorderCommand = new Command(PlaceOrder);
        }

        /// <summary>Opens the checkout of a class's batch once a user is signed in.</summary>
        public static async Task Open(string classid, string timingid)
        {
            // When Login1.Required gives false, nothing is stored and no page is pushed.
            if (!await Login1.Required())
                return;
            OnlineClassPaymentViewModel.classid = classid;
            OnlineClassPaymentViewModel.timingid = timingid;
            await Application.Current.MainPage.Navigation.PushAsync(new OnlineClassPayment());
        }

        /// <summary>The amounts with a referral code (none when empty); an unknown code leaves them as they were.</summary>
        private async Task LoadAmounts(string code)
        {
            try
            {
                // _code and the visible state change only after the request returns. A rejected
                // code therefore keeps the earlier amounts and the earlier code.
                _amounts = await LS_ViewModel.Api.GetCheckout(classid, timingid, code);
                _code = code;
                isCheckoutVisible = true;
                // A null property name raises change for every property, which refreshes all the
                // bindings computed from _amounts.
                OnPropertyChanged(null);
            }
            catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.BadRequest)
            {
                await _page.DisplayAlert(PageTitle, "Invalid referral code.", "OK");
            }
            catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.Conflict)
            {
                await _page.DisplayAlert(PageTitle, "This batch is full.", "OK");
                // A full batch closes the checkout and returns to the previous page.
                await _page.Navigation.PopAsync();
            }
        }

        private async void PlaceOrder()
        {
            var error = CheckCard();
            if (error != null)
            {
                await _page.DisplayAlert(PageTitle, error, "OK");
                return;
            }
            // Through enablePlaceorder, this disables the order button until the reply comes back.
            IsBusy = true;
            var order = await LS_ViewModel.Api.PlaceOrder(new LS_Order
            {
                classid = classid,
                timingid = timingid,
                userid = (string)Application.Current.Properties["user_id"],
                code = _code,
                expirymonth = Expirymonth,
                expiryyear = Expiryyear,
                city = Billingcityurl,
                address = Billingaddress
            });
            IsBusy = false;
            await _page.DisplayAlert(PageTitle, order.paid ? "Your class is booked." : "Payment declined. " + order.message, "OK");
        }
    }
}
