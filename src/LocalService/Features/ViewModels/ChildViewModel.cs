using System;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.ViewModels;
using NRIApp.LocalService.Features.Views.Detail;
using NRIApp.LocalService.Features.Views.Leadform;
using NRIApp.LocalService.Features.Views.Listing;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xamarin.Forms;

namespace NRIApp.LocalService.ViewModel
{
    /// <summary>
    /// LS_Detail: one business in full from the server, and what the user does there: view a
    /// photo, play a video, share the business, claim it, ask for a quote, open or book its
    /// online classes.
    /// </summary>
    public class ChildViewModel : BaseViewModel
    {
        /// <summary>Messages to LS_Detail: an Action for the page to run; a claim of the business.</summary>
        public static string BUTTON_CLICK = "BUTTON_CLICK", LISTING_CLAIM = "LISTING_CLAIM";

        private readonly string _bizid;
        private LS_Business_Detail _detail = new LS_Business_Detail();

        public LS_Business_Detail Detail { get => _detail; set => SetProperty(ref _detail, value); }

        public ICommand photoclickcommand { get; }
        public ICommand videoclickcommand { get; }
        public ICommand ShareLinkcommand { get; }
        public ICommand Claimcommand { get; }
        public ICommand Bizmoduleleadcommand { get; }
        public ICommand Clickdetailonlinemore { get; }
        public ICommand Clickonlinelistbuybatch { get; }
        public ICommand Clickonlineclasses { get; }

        public ChildViewModel(string bizid)
        {
            _bizid = bizid;
            photoclickcommand = new Command<LS_Photo>(photo => Open(photo.thumburl));
            videoclickcommand = new Command<CL_Search_VideoData>(video => Open(video.videourl));
            ShareLinkcommand = new Command(async () => await CrossShare.Current.Share(new ShareMessage { Title = Detail.title, Text = Detail.title + " - " + Detail.rating, Url = Detail.shareurl }));
            Claimcommand = new Command(() => MessagingCenter.Send<ChildViewModel, Action>(this, LISTING_CLAIM, null));
            Bizmoduleleadcommand = new Command<CL_Search_GetBusinessDetailsBiz>(async row =>
                await Application.Current.MainPage.Navigation.PushAsync(new LS_Leadform(row.BusinessID, row.Title, row.Submenu)));
            Clickdetailonlinemore = new Command<LS_OnlineClass>(async item =>
                await Application.Current.MainPage.Navigation.PushAsync(new LS_Online_Detail { BindingContext = new LS_Online_Detail_VM(item.classid) }));
            Clickonlinelistbuybatch = new Command<LS_OnlineClass>(async item =>
            {
                if (item.timingid == null)
                    await LS_ViewModel.GetCurrentPage().DisplayAlert(item.classmastertitle, "No batch of this class is open for booking.", "OK");
                else
                    await OnlineClassPaymentViewModel.Open(item.classid, item.timingid);
            });
            Clickonlineclasses = new Command(async () =>
                await Application.Current.MainPage.Navigation.PushAsync(new Onlineclasses { BindingContext = this }));
            _ = ExecuteLoadInitialItemsCommandAsync();
        }

        /// <summary>The page opens the photo or video in the phone's viewer.</summary>
        private void Open(string url)
        {
            MessagingCenter.Send<ChildViewModel, Action>(this, BUTTON_CLICK, () => Device.OpenUri(new Uri(url)));
        }

        /// <summary>Loads the business again and makes it the one the upload and merchant message go to; the lists change on the UI thread whichever thread calls.</summary>
        public async Task ExecuteLoadInitialItemsCommandAsync()
        {
            LS_ViewModel.bizid = _bizid;
            var detail = await LS_ViewModel.Api.GetBusiness(_bizid);
            Device.BeginInvokeOnMainThread(() => Detail = detail);
        }
    }
}
