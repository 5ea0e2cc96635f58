/*
 * Shows the user's ads by area and carries out actions on them. Load fetches every area in one
 * call into _ads, and the section properties read from it. _open holds the expanded section
 * headers. A section shows its list only when it is open and has ads, and shows its no-ads line
 * when it is open and empty. Toggle and Load both finish by raising change for every non-command
 * property, so one call refreshes all the bindings. Each ad command calls the API or opens another
 * area's page; enable, disable and remove reload the whole list afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.DayCare.Features.Post.ViewModels;
using NRIApp.DayCare.Features.Post.Views;
using NRIApp.DayCare.Services;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Detail.Views;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.ViewModel;
using NRIApp.LocalService.Features.Views.Detail;
using NRIApp.LocalService.Features.Views.Posting;
using NRIApp.MyNeeds.Features.Interfaces;
using NRIApp.MyNeeds.Features.Models;
using NRIApp.Rentals.Features.List.ViewModels;
using NRIApp.Rentals.Features.List.Views;
using NRIApp.Roommates.Features.List.Views;
using Refit;
using Xamarin.Forms;

namespace NRIApp.MyNeeds.Features.ViewModels
{
    /// <summary>
    /// MyNeeds: the signed-in user's ads in five sections (Local Services with its partial ads,
    /// Roommates, Rentals, DayCare, Jobs), each opened or closed by its header, and what can be
    /// done with each ad.
    /// </summary>
    public class MyNeedsViewModel : BaseViewModel
    {
        /// <summary>
        /// Area keys of the expanded sections: ls, rm, rt, dc or jobs.
        /// </summary>
        private readonly HashSet<string> _open = new HashSet<string>();
        private MyNeedsData _ads = new MyNeedsData();

        public List<MyNeedItem> LSPartialAds => _ads.lspartial;
        public List<MyNeedItem> LSAds => _ads.ls;
        public List<MyNeedItem> RMAds => _ads.rm;
        public List<MyNeedItem> RTAds => _ads.rt;
        public List<MyNeedItem> DCAds => _ads.dc;
        public List<MyNeedItem> JobsAds => _ads.jobs;
        public bool LSblkpartialadvisible => Shows("ls", LSPartialAds);
        public bool LSblkvisible => Shows("ls", LSAds);
        public bool RMblkvisible => Shows("rm", RMAds);
        public bool Rentalsblkvisible => Shows("rt", RTAds);
        public bool Daycareblkvisible => Shows("dc", DCAds);
        public bool Jobsblkvisible => Shows("jobs", JobsAds);
        /// <summary>
        /// The Local Services no-ads line covers both of its lists, so it appears only when the
        /// section is open and neither partial nor full ads show.
        /// </summary>
        public bool NoAdsLS => _open.Contains("ls") && !LSblkpartialadvisible && !LSblkvisible;
        public bool NoAdsRM => _open.Contains("rm") && !RMblkvisible;
        public bool NoAdsRT => _open.Contains("rt") && !Rentalsblkvisible;
        public bool NoAdsDC => _open.Contains("dc") && !Daycareblkvisible;
        public bool NoAdsJobs => _open.Contains("jobs") && !Jobsblkvisible;
        public string LSimg => Arrow("ls");
        public string RMimg => Arrow("rm");
        public string RTimg => Arrow("rt");
        public string DCimg => Arrow("dc");
        public string Jobsimg => Arrow("jobs");

        public ICommand LS_Tap { get; }
        public ICommand RM_Tap { get; }
        public ICommand RT_Tap { get; }
        public ICommand DC_Tap { get; }
        public ICommand Jobs_Tap { get; }
        public ICommand ExpandLSAdDetails { get; }
        public ICommand PartialPaymentTap { get; }
        public ICommand PartialadremoveTap { get; }
        public ICommand ViewreceiptAdTap { get; }
        public ICommand SendreceiptAdTap { get; }
        public ICommand SendmailverifyTap { get; }
        public ICommand ResponseAdTap { get; }
        public ICommand EnableAdTap { get; }
        public ICommand DisableAdTap { get; }
        public ICommand EditAdTap { get; }
        public ICommand RenewPaymentAdTap { get; }
        public ICommand RenewAdTap { get; }
        public ICommand CPaymentTap { get; }

        public MyNeedsViewModel()
        {
            LS_Tap = new Command(() => Toggle("ls"));
            RM_Tap = new Command(() => Toggle("rm"));
            RT_Tap = new Command(() => Toggle("rt"));
            DC_Tap = new Command(() => Toggle("dc"));
            Jobs_Tap = new Command(() => Toggle("jobs"));
            ExpandLSAdDetails = new Command<MyNeedItem>(async ad => await Expand(ad));
            PartialPaymentTap = new Command<MyNeedItem>(async ad => await Pay(ad));
            // Renew, renew payment, complete payment and partial payment all share one command, so
            // each sends an ad to the same per-area payment page.
            RenewPaymentAdTap = PartialPaymentTap;
            RenewAdTap = PartialPaymentTap;
            CPaymentTap = PartialPaymentTap;
            PartialadremoveTap = new Command<MyNeedItem>(async ad => await Remove(ad));
            ViewreceiptAdTap = new Command<MyNeedItem>(async ad => await Show(ad, () => Api.GetReceipt(ad.area, ad.adid, Commonsettings.UserPid)));
            SendreceiptAdTap = new Command<MyNeedItem>(async ad => await Show(ad, () => Api.Act(ad.area, ad.adid, "mailreceipt", User)));
            SendmailverifyTap = new Command<MyNeedItem>(async ad => await Show(ad, () => Api.Act(ad.area, ad.adid, "verifymail", User)));
            ResponseAdTap = new Command<MyNeedItem>(async ad => await Responses(ad));
            // After the server's message is shown the list is fetched again, so the card's flags
            // follow the ad's new state.
            EnableAdTap = new Command<MyNeedItem>(async ad => { await Show(ad, () => Api.Act(ad.area, ad.adid, "enable", User)); await Load(); });
            DisableAdTap = new Command<MyNeedItem>(async ad => { await Show(ad, () => Api.Act(ad.area, ad.adid, "disable", User)); await Load(); });
            EditAdTap = new Command<MyNeedItem>(async ad => await Edit(ad));
            _ = Load();
        }

        /// <summary>
        /// A new Refit client is built on each access.
        /// </summary>
        private static IMyNeedsApi Api => RestService.For<IMyNeedsApi>(Commonsettings.ApiBaseUrl);
        /// <summary>
        /// Built on each use, so it always carries the current Commonsettings.UserPid.
        /// </summary>
        private static MyNeedRequest User => new MyNeedRequest { userpid = Commonsettings.UserPid };
        private static Page CurrentPage => Application.Current.MainPage;
        private static INavigation Navigation => CurrentPage.Navigation;

        /// <summary>
        /// A null list counts as empty: a null ads?.Count compared with 0 gives false.
        /// </summary>
        private bool Shows(string area, List<MyNeedItem> ads) => _open.Contains(area) && ads?.Count > 0;

        private string Arrow(string area) => _open.Contains(area) ? "uparrow.png" : "downarrow.png";

        private void Changed()
        {
            // Reflection covers every property of this type, so new properties are raised without
            // being listed; only commands are skipped.
            foreach (var property in GetType().GetProperties().Where(p => p.PropertyType != typeof(ICommand)))
                OnPropertyChanged(property.Name);
        }

        private void Toggle(string area)
        {
            // Remove returns false when the area was closed, and the area is then added. One tap
            // opens a section and the next closes it.
            if (!_open.Remove(area))
                _open.Add(area);
            Changed();
        }

        private async Task Load()
        {
            _ads = await Api.GetMyNeeds(Commonsettings.UserPid);
            Changed();
        }

        /// <summary>Opens a closed card; a tap on an open card closes it and opens the ad's page in its area.</summary>
        private async Task Expand(MyNeedItem ad)
        {
            // The flag flips first. When the card has just opened, nothing else happens.
            ad.LSNeedData = !ad.LSNeedData;
            if (ad.LSNeedData)
                return;
            // ls ads without a street name open LS_Detail, and rm, rt and jobs ads open their own
            // detail pages. ls ads with a street name and dc ads give null, so nothing is pushed.
            Page page = ad.area == "ls" && ad.streetname == null ? new LS_Detail { BindingContext = new ChildViewModel(ad.adid) }
                : ad.area == "rm" ? new DetailRMList(ad.adid)
                : ad.area == "rt" ? new DetailRentalList { BindingContext = new VMRT_Detail(ad.adid, 0, 0, 0) }
                : ad.area == "jobs" ? (Page)new JobDetails(ad.adid)
                : null;
            if (page != null)
                await Navigation.PushAsync(page);
        }

        /// <summary>Renew, upgrade, complete the payment, select a package: the area's package and payment pages.</summary>
        private async Task Pay(MyNeedItem ad)
        {
            // For a daycare ad, the draft goes into the static VMCategory.Draft before its payment
            // page is pushed. Every other area goes to the prime package page with the ad's id and
            // title.
            if (ad.area == "dc")
            {
                VMCategory.Draft = ad.daycare;
                await Navigation.PushAsync(new Payment_dc());
            }
            else
                await Navigation.PushAsync(new PrimePakage(new LS_PRIME_BY_GUID_DATA { adid = ad.adid, title = ad.title }));
        }

        /// <summary>Edits a daycare ad through its posting flow, from the care type on.</summary>
        private async Task Edit(MyNeedItem ad)
        {
            // The categories are fetched again to find the ad's own. First throws if no category
            // has the ad's categoryid.
            var categories = await RestService.For<IDaycareApi>(Commonsettings.ApiBaseUrl).GetCategories();
            var category = categories.First(c => c.categoryid == ad.daycare.categoryid);
            category.ismyneed = "1";
            // The draft is set before the push, as Pay does for the daycare payment page.
            VMCategory.Draft = ad.daycare;
            await Navigation.PushAsync(new Catsecond("2", category));
        }

        private async Task Remove(MyNeedItem ad)
        {
            // Answering No leaves the ad in place and sends no request.
            if (!await CurrentPage.DisplayAlert("Remove", "Remove " + ad.title + "?", "Yes", "No"))
                return;
            await Api.Remove(ad.area, ad.adid, Commonsettings.UserPid);
            await Load();
        }

        private async Task Responses(MyNeedItem ad)
        {
            var responses = await Api.GetResponses(ad.area, ad.adid, Commonsettings.UserPid);
            // Each response goes on its own line, and an empty list gets a fixed message instead.
            await CurrentPage.DisplayAlert("Responses", responses.Count == 0 ? "No responses yet." : string.Join("\n", responses), "OK");
        }

        /// <summary>
        /// Used by the receipt, mail, enable and disable commands. It runs the call and shows the
        /// returned message under the ad's title.
        /// </summary>
        private static async Task Show(MyNeedItem ad, System.Func<Task<MyNeedMessage>> call)
        {
            string message;
            try
            {
                message = (await call()).message;
            }
            catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                // A not-found answer from any of these calls shows this receipt message, whichever
                // action it came from. Other errors are not caught here.
                message = "There is no receipt for this ad yet.";
            }
            await CurrentPage.DisplayAlert(ad.title, message, "OK");
        }
    }
}
