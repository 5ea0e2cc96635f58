/*
 * Code-behind for a business detail page: it fills the page's lists with item templates, reacts to
 * messages from its own view model, and lets a signed-in user start video, audio and photo
 * uploads. Message handlers accept only a sender equal to the page's BindingContext, so several
 * detail pages on the navigation stack do not act on each other's messages. The span-tap and
 * upload handlers first run the same login gate over App.Current.Properties and push a login or
 * registration page when a check fails. One DataFile instance is shared by all upload paths and
 * handed to the upload pages. From the second appearance on, OnAppearing asks the view model to
 * reload its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.ViewModel;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using NRIApp.Popups;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace NRIApp.LocalService.Features.Views.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LS_Detail : ContentPage
    {
        /// <summary>
        /// Reused for every upload this page starts; the video, audio and photo paths each
        /// overwrite only their own fields before passing it on, so values from an earlier pick can
        /// still be set when the next upload page receives it.
        /// </summary>
        private readonly DataFile datafile = new DataFile();
        /// <summary>
        /// Built once in the constructor and assigned to CrossFilePicker each time a video pick
        /// starts, so the same delegate instance is reused for every pick.
        /// </summary>
        private readonly Action<FileData> onFilePicked;

        public LS_Detail()
        {
            InitializeComponent();

            onlinelist.ItemTemplate =
                   new DataTemplate(() =>
                   {
                       Label nameLabel = new Label();
                       nameLabel.SetBinding(Label.TextProperty, ".");
                       nameLabel.FontSize = 10;
                       nameLabel.TextColor = Color.FromHex("#565656");
                       nameLabel.LineBreakMode = LineBreakMode.NoWrap;
                       nameLabel.Style = (Style)Application.Current.Resources["FontRegular"];

                       nameLabel.HorizontalOptions = LayoutOptions.Start;
                       nameLabel.VerticalOptions = LayoutOptions.Center;


                       Frame frame = new Frame
                       {
                           BackgroundColor = Color.FromHex("#E6E5E5"),
                           CornerRadius = 2,
                           HasShadow = false,
                           Padding = new Thickness(10, 10, 10, 10),
                           Margin = new Thickness(0, 0, 15, 0),
                           Content = nameLabel
                       };
                       return new ContentView() { Content = frame };
                   });

            // The lists of the business: info rows, online classes (as class cards), photos,
            // videos and reviews.
            listbizdata.ItemTemplate = CreateBizDataItemTemplate();
            onlinelist.ItemTemplate = CreateOnlineListTemplate();
            photolist.ItemTemplate = new DataTemplate(new PhotoTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate);
            vidlist.ItemTemplate = CreateVideoTemplate();
            listbizreview.ItemTemplate = new DataTemplate(LoadReviewTemplate);

            // Runs whatever Action this page's view model sends; a null Action is ignored.
            MessagingCenter.Subscribe<ChildViewModel, Action>(this, ChildViewModel.BUTTON_CLICK, (vm, a) =>
            {
                if (a != null && vm == BindingContext)
                {
                    a();
                }
            });

            // Handles a claim request from this page's view model by checking the business rows'
            // Billing and Flag values to choose between the claim page and an alert.
            MessagingCenter.Subscribe<ChildViewModel, Action>(this, ChildViewModel.LISTING_CLAIM, (vm, a) =>
            {
                // Other pages' view models claim other businesses.
                if (vm != BindingContext)
                    return;
                // Unsubscribing before any navigation means this page instance reacts to at most
                // one claim message; later claim messages to the same page are ignored.
                MessagingCenter.Unsubscribe<ChildViewModel, Action>(this, ChildViewModel.LISTING_CLAIM);

                // Precondition: listbizdata.ItemsSource must be a non-empty
                // List<CL_Search_GetBusinessDetailsBiz>; the ID and title always come from the
                // first row.
                string bizid = (listbizdata.ItemsSource as List<CL_Search_GetBusinessDetailsBiz>)[0].BusinessID;

                CL_Search_GetBusinessDetailsBiz business = (listbizdata.ItemsSource as List<CL_Search_GetBusinessDetailsBiz>)[0];
                // Counts rows whose Billing is 1; when there are none, the claim page opens
                // straight away.
                var ownerRows = from bl in (listbizdata.ItemsSource as List<CL_Search_GetBusinessDetailsBiz>)
                             where bl.Billing == 1
                             select 1;
                if (ownerRows.Count() <= 0)
                {
                    Navigation.PushAsync(new ClaimBussinessLocServ(bizid, business.Title));
                }
                else
                {
                    // Among Billing 1 rows, only those with Flag 2 block the claim: rows like
                    // {Billing 1, Flag 1} still open the claim page, while any {Billing 1, Flag 2}
                    // row shows the alert.
                    var claimedRows = from bl in (listbizdata.ItemsSource as List<CL_Search_GetBusinessDetailsBiz>)
                                   where bl.Billing == 1 && bl.Flag ==2
                                  select 1;
                    if (claimedRows.Count() <= 0)
                    {
                        Navigation.PushAsync(new ClaimBussinessLocServ(bizid, business.Title));
                    }
                    else
                    {
                        DisplayAlert("Alert", "Already buss claimed", "ok");
                    }

                }
            });

            // The handler is handed to the shared CrossFilePicker when this page starts a pick, so
            // the pick lands on the page that started it.
            onFilePicked = (args) =>
            {
                // A null FileData, as when the pick is cancelled, does nothing.
                if (args != null)
                {
                    // vidlist.ItemsSource must be a List<CL_Search_VideoData>; its count caps
                    // uploads at three, so a fourth pick is refused before its size is checked.
                    int vidcount = (vidlist.ItemsSource as List<CL_Search_VideoData>).Count;

                    if (vidcount >= 3)
                    {
                        DisplayAlert("Alert!", "Maximum of 3 documents only allowed", "OK");
                    }
                    else
                    {
                        // 1048576 is 1024 × 1024, so bytes become megabytes: 33,554,432 bytes
                        // gives 32.0 and is rejected, 20,971,520 gives 20.0 and passes, and
                        // exactly 30.0 is still accepted.
                        float vcount = args.Length / 1048576.0f;

                        if (vcount <= 30.0f)
                        {
                            
                            // The current video count travels with the path and name in the shared
                            // DataFile to the upload page.
                            datafile.VID_Count = (vidlist.ItemsSource as List<CL_Search_VideoData>).Count;
                            datafile.Vopened = true;
                            datafile.videoname = args.FilePath;
                            datafile.FileName = args.FileName;

                            Navigation.PushAsync(new LS_Upload_Vid(datafile));

                        }
                        else
                        {
                            DisplayAlert("Alert!", "Your slected Video is above 30MB, Please Upload Video less than 30 MB," +
                                                   " For Compressing  large video please visit our website.", "OK");
                        }

                    }
                }


            };

            onlinelist.ItemSelected += Onlinelist_ItemSelected;

            photolist.SpanTap += Photolist_SpanTap;

            vidlist.SpanTap += Vidlist_SpanTap;

            listbizreview.ListSpanTap += Listbizreview_ListSpanTap;
        }

 
        /// <summary>
        /// Login gate: no Resetpassword key sends the user to Login1; an unregistered user goes to
        /// MessageRegistration when IsRegLater is true, else to ContinueNRI; a registered user with
        /// an empty user_id goes to SocialLogin. Once Resetpassword exists, the indexer lookups
        /// need the other keys present too, or they throw.
        /// </summary>
        private void Listbizreview_ListSpanTap(object sender, EventArgs e)
        {
            if (App.Current.Properties.ContainsKey("Resetpassword") == false)
            {
                Navigation.PushAsync(new NRIApp.AppStart.Login1());
                return;
            }
            else if (Convert.ToBoolean(App.Current.Properties["Isregistered"]) == false)
            {
                if (Convert.ToBoolean(App.Current.Properties["IsRegLater"]) == true)
                {
                    Navigation.PushAsync(new NRIApp.Messages.MessageRegistration(Convert.ToString(App.Current.Properties["User_Auth_No"])));
                    return;
                }
                else
                {
                    Navigation.PushAsync(new ContinueNRI());
                    return;
                }

            }
            else if (String.IsNullOrEmpty(Convert.ToString(App.Current.Properties["user_id"])))
            {
                Navigation.PushAsync(new NRIApp.MainPopup.SocialLogin());
                return;
            }
        }


        /// <summary>
        /// Opens the message-to-merchant popup with the LS tag; unlike the upload handlers it runs
        /// no login check.
        /// </summary>
        async void Message_Clicked(object sender, EventArgs e)
        {




            await Navigation.PushPopupAsync(new MessageTomerchant("LS"));
        }


        /// <summary>
        /// Same login gate as Listbizreview_ListSpanTap; only a user who passes every check reaches
        /// the file picker.
        /// </summary>
        private void Vidlist_SpanTap(object sender, EventArgs e)
        {
            if (App.Current.Properties.ContainsKey("Resetpassword") == false)
            {
                Navigation.PushAsync(new NRIApp.AppStart.Login1());
                return;
            }
            else if (Convert.ToBoolean(App.Current.Properties["Isregistered"]) == false)
            {
                if (Convert.ToBoolean(App.Current.Properties["IsRegLater"]) == true)
                {
                    Navigation.PushAsync(new NRIApp.Messages.MessageRegistration(Convert.ToString(App.Current.Properties["User_Auth_No"])));
                    return;
                }
                else
                {
                    Navigation.PushAsync(new ContinueNRI());
                    return;
                }

            }
            else if (String.IsNullOrEmpty(Convert.ToString(App.Current.Properties["user_id"])))
            {
                Navigation.PushAsync(new NRIApp.MainPopup.SocialLogin());
                return;
            }

            // The result arrives in this page's OnFilePicked, not as a return value.
            CrossFilePicker.Current.OnFilePicked = onFilePicked;
            // PickFile returns at once; the chosen file is later checked by onFilePicked against
            // the three-video limit and the 30 MB size.
            CrossFilePicker.Current.PickFile();
        }

        /// <summary>
        /// Runs the same login gate as the review list tap, with no further step for a user who
        /// passes it.
        /// </summary>
        private void Photolist_SpanTap(object sender, EventArgs e)
        {

            if (App.Current.Properties.ContainsKey("Resetpassword") == false)
            {
                Navigation.PushAsync(new NRIApp.AppStart.Login1());
                return;
            }
            else if (Convert.ToBoolean(App.Current.Properties["Isregistered"]) == false)
            {
                if (Convert.ToBoolean(App.Current.Properties["IsRegLater"]) == true)
                {
                    Navigation.PushAsync(new NRIApp.Messages.MessageRegistration(Convert.ToString(App.Current.Properties["User_Auth_No"])));
                    return;
                }
                else
                {
                    Navigation.PushAsync(new ContinueNRI());
                    return;
                }

            }
            else if (String.IsNullOrEmpty(Convert.ToString(App.Current.Properties["user_id"])))
            {
                Navigation.PushAsync(new NRIApp.MainPopup.SocialLogin());
                return;
            }

        }

        private void Onlinelist_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null raises ItemSelected again with a null item, which only
            // clears it again; the row does not stay highlighted and can be chosen again.
            onlinelist.SelectedItem = null;
        }



        /// <summary>
        /// False until the first OnAppearing ends, so the first appearance keeps the data already
        /// loaded and only later returns to the page, such as popping an upload page, trigger a
        /// reload.
        /// </summary>
        bool _isvisible = false;
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Ads are shown on every appearance, not only the first.
            AdMob.ShowAds(this);
            if (_isvisible == true)
            {
                ChildViewModel granVM = this.BindingContext as ChildViewModel;
                // The reload runs on a thread-pool thread and is not awaited, so OnAppearing
                // returns before the items are refreshed; BindingContext must be a ChildViewModel
                // here.
                Task.Run(async () => await granVM.ExecuteLoadInitialItemsCommandAsync());
            }

            _isvisible = true;
        }

        /// <summary>
        /// Same login gate as the other tap handlers, with no further step for a user who passes
        /// it.
        /// </summary>
        private void Recordvideo_PickFileTapped(object sender, EventArgs e)
        {
            if (App.Current.Properties.ContainsKey("Resetpassword") == false)
            {
                Navigation.PushAsync(new NRIApp.AppStart.Login1());
                return;
            }
            else if (Convert.ToBoolean(App.Current.Properties["Isregistered"]) == false)
            {
                if (Convert.ToBoolean(App.Current.Properties["IsRegLater"]) == true)
                {
                    Navigation.PushAsync(new NRIApp.Messages.MessageRegistration(Convert.ToString(App.Current.Properties["User_Auth_No"])));
                    return;
                }
                else
                {
                    Navigation.PushAsync(new ContinueNRI());
                    return;
                }

            }
            else if (String.IsNullOrEmpty(Convert.ToString(App.Current.Properties["user_id"])))
            {
                Navigation.PushAsync(new NRIApp.MainPopup.SocialLogin());
                return;
            }
        }

        /// <summary>
        /// Opens the audio upload page once the login gate is passed.
        /// </summary>
        private void record_PickFileTapped(object sender, EventArgs e)
        {
            if (App.Current.Properties.ContainsKey("Resetpassword") == false)
            {
                Navigation.PushAsync(new NRIApp.AppStart.Login1());
                return;
            }
            else if (Convert.ToBoolean(App.Current.Properties["Isregistered"]) == false)
            {
                if (Convert.ToBoolean(App.Current.Properties["IsRegLater"]) == true)
                {
                    Navigation.PushAsync(new NRIApp.Messages.MessageRegistration(Convert.ToString(App.Current.Properties["User_Auth_No"])));
                    return;
                }
                else
                {
                    Navigation.PushAsync(new ContinueNRI());
                    return;
                }

            }
            else if (String.IsNullOrEmpty(Convert.ToString(App.Current.Properties["user_id"])))
            {
                Navigation.PushAsync(new NRIApp.MainPopup.SocialLogin());
                return;
            }
            // FileName and medianame are cleared because the shared DataFile may still carry a
            // file name from an earlier video pick.
            datafile.FileName = "";
            datafile.medianame = "";

            Navigation.PushAsync(new LS_Upload_Aud(datafile));

        }

        private void btnphoto_Clicked(object sender, EventArgs e)
        {
            if (App.Current.Properties.ContainsKey("Resetpassword") == false)
            {
                Navigation.PushAsync(new NRIApp.AppStart.Login1());
                return;
            }
            else if (Convert.ToBoolean(App.Current.Properties["Isregistered"]) == false)
            {
                if (Convert.ToBoolean(App.Current.Properties["IsRegLater"]) == true)
                {
                    Navigation.PushAsync(new NRIApp.Messages.MessageRegistration(Convert.ToString(App.Current.Properties["User_Auth_No"])));
                    return;
                }
                else
                {
                    Navigation.PushAsync(new ContinueNRI());
                    return;
                }

            }
            else if (String.IsNullOrEmpty(Convert.ToString(App.Current.Properties["user_id"])))
            {
                Navigation.PushAsync(new NRIApp.MainPopup.SocialLogin());
                return;
            }
            // After the login gate, the photo picker is started and its pending task goes to
            // CustomPicker, which finishes the work once the user has chosen.
            CrossMedia.Current.Initialize();
            var _picimg = CrossMedia.Current.PickPhotoAsync();
            // The CustomPicker object is not stored; its constructor schedules the follow-up, so
            // btnphoto_Clicked returns without waiting for the pick.
            new CustomPicker(_picimg, datafile);
        }

        /// <summary>
        /// Waits for a pending photo pick and, when a photo comes back, records its path in the
        /// DataFile and opens the image upload page.
        /// </summary>
        public class CustomPicker 
        {
            public CustomPicker(Task<MediaFile> _media, DataFile datafile)
            {
                // Awaiting inside the action lets the pick finish later; a null MediaFile, as when
                // the user cancels, leaves the DataFile untouched.
                Action _action = async () =>
                {
                    var photo = await _media;
                    if (photo != null)
                    {
                        datafile.Photoname = photo.Path;
                        datafile.Popened = true;

                        // Navigation goes through Application.Current.MainPage because this nested
                        // class has no page of its own.
                        await Application.Current.MainPage.Navigation.PushAsync(new LS_Upload_Image(datafile));
                    }
                };
                ThreadHelper threadhelper = new ThreadHelper();
                // All the photo and navigation work sits inside the action handed to ThreadHelper,
                // so the constructor itself does not wait for the pick.
                threadhelper.ExecuteOnMainThread(_action);
            }
        }
    }
}
