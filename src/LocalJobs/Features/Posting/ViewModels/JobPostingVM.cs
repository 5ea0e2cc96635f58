/*
 * Backs the job posting flow. Continue checks the details with Check, requires sign-in and loads
 * the extra-city list. The additionalcities and Resumepkgs pages are pushed with this same
 * instance as their binding context, so earlier entries stay available. Post saves any chosen
 * add-ons to the cart and then posts the ad. The city field searches as the user types, and only a
 * picked suggestion sets _city, which Check requires. Pick lists are JobChoice rows loaded at
 * construction, and Choose keeps one row selected. A declined payment is reported, but the ad
 * still posts, and JobSuccess gets the server's adid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.AppStart;
using NRIApp.DayCare.Features.Post.Interface;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Posting.Models;
using NRIApp.LocalJobs.Features.Posting.Services;
using NRIApp.LocalJobs.Features.Posting.Views;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalJobs.Features.Posting.ViewModels
{
    /// <summary>
    /// Posting a job ad: its details (Jobdetails), then the paid add-ons, an extra city for some
    /// days (additionalcities) and a resume package (Resumepkgs), which go to the cart; the ad
    /// posts whatever the payment of the add-ons says, and JobSuccess shows.
    /// </summary>
    public class JobPostingVM : BaseViewModel
    {
        private const string PageTitle = "Post a Job Ad";
        private JobCity _city, _extracity;
        private bool _fresher, _negotiable, _salmodesvisible;
        private string _citytext, _employmenttype = "Full time";
        private List<JobCity> _cities = new List<JobCity>(), _extracities = new List<JobCity>();
        private List<JobChoice> _salmodes = new List<JobChoice>(), _daycosts = new List<JobChoice>(), _packages = new List<JobChoice>();

        /// <summary>The job's city as typed; each change looks for the cities it starts.</summary>
        public string City
        {
            get { return _citytext; }
            set
            {
                // SetProperty gives false when the text is unchanged, and text equal to the picked
                // city's name is the pick being written back. Any other edit drops the pick, so
                // Check fails until a suggestion is chosen again, and it starts a new search.
                if (!SetProperty(ref _citytext, value) || _city?.fullcity == value)
                    return;
                _city = null;
                _ = FindCities(value);
            }
        }

        public List<JobCity> Cities { get => _cities; set => SetProperty(ref _cities, value); }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Minexp { get; set; }
        public string Maxexp { get; set; }
        public string Fresherimg => _fresher ? "CheckBoxChecked.png" : "CheckBoxUnChecked.png";
        public string Minsal { get; set; }
        public string Maxsal { get; set; }
        /// <summary>
        /// Shows the placeholder until a mode is picked; Check rejects the details while no mode is
        /// selected.
        /// </summary>
        public string Salmode => _salmodes.FirstOrDefault(m => m.selected)?.salmode ?? "Salary mode";
        public List<JobChoice> Salmodes { get => _salmodes; set => SetProperty(ref _salmodes, value); }
        public bool Salmodesvisible { get => _salmodesvisible; set => SetProperty(ref _salmodesvisible, value); }
        public string Negotiableimg => _negotiable ? "CheckBoxChecked.png" : "CheckBoxUnChecked.png";
        public string Fulltimeimg => _employmenttype == "Full time" ? "RadioChecked.png" : "RadioUnChecked.png";
        public string Parttimeimg => _employmenttype == "Part time" ? "RadioChecked.png" : "RadioUnChecked.png";

        public List<JobCity> Extracities { get => _extracities; set => SetProperty(ref _extracities, value); }
        public string Extracitytext => _extracity == null ? "No extra city" : "Extra city: " + _extracity.fullcity;
        public List<JobChoice> Daycosts { get => _daycosts; set => SetProperty(ref _daycosts, value); }
        /// <summary>
        /// Cost of the selected day option, counted only while an extra city is chosen. An extra
        /// city with a selected option costing 25 shows "Cost: " plus 25 in the current culture's
        /// currency with no decimals. With no extra city the cost shows as 0.
        /// </summary>
        public string Costtext => "Cost: " + (_extracity == null ? 0 : Daycosts.FirstOrDefault(d => d.selected)?.cost ?? 0).ToString("C0");
        public List<JobChoice> Packages { get => _packages; set => SetProperty(ref _packages, value); }

        public ICommand Cityajaxcommand { get; }
        public ICommand Frescommand { get; }
        public ICommand Salmodecommand { get; }
        public ICommand TapSelectsalmode { get; }
        public ICommand Negotiablecommand { get; }
        public ICommand Fulltimecommand { get; }
        public ICommand Parttimecommand { get; }
        public ICommand Continuecommand { get; }
        public ICommand CityListcommand { get; }
        public ICommand selectcostdaycnt { get; }
        public ICommand Nextcommand { get; }
        public ICommand Selectpackagecommand { get; }
        public ICommand Postcommand { get; }

        public JobPostingVM()
        {
            // _city is set before City so the setter sees the picked name, keeps the pick and
            // skips a new search; emptying Cities hides the suggestions.
            Cityajaxcommand = new Command<JobCity>(city => { _city = city; City = city.fullcity; Cities = new List<JobCity>(); });
            Frescommand = new Command(() => { _fresher = !_fresher; OnPropertyChanged(nameof(Fresherimg)); });
            Salmodecommand = new Command(() => Salmodesvisible = true);
            // Picking a mode hides the list and raises Salmode, which is computed from the
            // selection.
            TapSelectsalmode = new Command<JobChoice>(mode => { Choose(Salmodes, mode); Salmodesvisible = false; OnPropertyChanged(nameof(Salmode)); });
            Negotiablecommand = new Command(() => { _negotiable = !_negotiable; OnPropertyChanged(nameof(Negotiableimg)); });
            Fulltimecommand = new Command(() => Employment("Full time"));
            Parttimecommand = new Command(() => Employment("Part time"));
            Continuecommand = new Command(Continue);
            // Both texts depend on _extracity, so both are raised.
            CityListcommand = new Command<JobCity>(city => { _extracity = city; OnPropertyChanged(nameof(Extracitytext)); OnPropertyChanged(nameof(Costtext)); });
            selectcostdaycnt = new Command<JobChoice>(days => { Choose(Daycosts, days); OnPropertyChanged(nameof(Costtext)); });
            Nextcommand = new Command(async () =>
            {
                // Days are needed only with an extra city; without one the user goes straight on
                // to the packages.
                if (_extracity != null && !Daycosts.Any(d => d.selected))
                    await Application.Current.MainPage.DisplayAlert(PageTitle, "Please choose the number of days for the extra city.", "OK");
                else
                    await Application.Current.MainPage.Navigation.PushAsync(new Resumepkgs { BindingContext = this });
            });
            Selectpackagecommand = new Command<JobChoice>(package =>
            {
                // Tapping the selected package unchecks it, so having no package is allowed; any
                // other tap leaves exactly that one checked.
                if (package.selected)
                    package.selected = false;
                else
                    Choose(Packages, package);
            });
            Postcommand = new Command(Post);
            // The three lists load one after another without being awaited here; until they arrive
            // they are empty.
            _ = LoadLists();
        }

        private static IJobPostApi Api => RestService.For<IJobPostApi>(Commonsettings.ApiBaseUrl);

        private async Task LoadLists()
        {
            Salmodes = (await Api.GetSalaryModes()).Select(m => new JobChoice { salmode = m }).ToList();
            Daycosts = await Api.GetDayCosts();
            Packages = await Api.GetResumePackages();
        }

        private async Task FindCities(string keyword)
        {
            // Blank text clears the suggestions without a call.
            var cities = string.IsNullOrWhiteSpace(keyword) ? new List<JobCity>() : await Api.GetCities(keyword);
            // An answer is kept only if the text hasn't changed since the request, so a slow reply
            // for an older keyword can't overwrite newer suggestions.
            if (keyword == City)
                Cities = cities;
        }

        /// <summary>Checks one row of a pick list and unchecks the others.</summary>
        private static void Choose(List<JobChoice> items, JobChoice chosen)
        {
            // Rows are compared by reference, so chosen must be a row of items; each change to
            // selected updates that row's check image.
            items.ForEach(item => item.selected = item == chosen);
        }

        private void Employment(string type)
        {
            _employmenttype = type;
            OnPropertyChanged(nameof(Fulltimeimg));
            OnPropertyChanged(nameof(Parttimeimg));
        }

        /// <summary>
        /// Text that isn't a whole number becomes -1, which Check reads as missing: "" gives -1 and
        /// "12" gives 12.
        /// </summary>
        private static int Number(string text) => int.TryParse(text, out int n) ? n : -1;

        /// <summary>The first fault of the details, or null when they can be posted.</summary>
        private string Check()
        {
            if (_city == null)
                return "Please choose the job city.";
            if (string.IsNullOrWhiteSpace(Title))
                return "Please enter the job title.";
            if (string.IsNullOrWhiteSpace(Description))
                return "Please enter the job description.";
            // A fresher skips both experience checks; otherwise 0 is a valid bound but a missing
            // one is not, and "5" to "3" fails the next check.
            if (!_fresher && (Number(Minexp) < 0 || Number(Maxexp) < 0))
                return "Please enter the experience range.";
            if (!_fresher && Number(Minexp) > Number(Maxexp))
                return "The minimum experience can't be more than the maximum.";
            // Salaries, unlike experience, must be above 0.
            if (Number(Minsal) <= 0 || Number(Maxsal) <= 0)
                return "Please enter the salary range.";
            if (Number(Minsal) > Number(Maxsal))
                return "The minimum salary can't be more than the maximum.";
            if (!Salmodes.Any(m => m.selected))
                return "Please choose the salary mode.";
            return null;
        }

        private async void Continue()
        {
            // The sign-in requirement is reached only once the details pass.
            var error = Check();
            if (error != null)
            {
                await Application.Current.MainPage.DisplayAlert(PageTitle, error, "OK");
                return;
            }
            // The flow stops when Login1.Required gives false.
            if (!await Login1.Required())
                return;
            // Cities are fetched with an empty keyword and the job's own city is removed, so it
            // can't be bought as its extra city.
            Extracities = (await Api.GetCities("")).Where(c => c.cityurl != _city.cityurl).ToList();
            // Passing this instance keeps the details entered so far for Post.
            await Application.Current.MainPage.Navigation.PushAsync(new additionalcities { BindingContext = this });
        }

        /// <summary>Pays for the chosen add-ons, then posts the ad (with or without them) and shows JobSuccess.</summary>
        private async void Post()
        {
            var page = Application.Current.MainPage;
            var package = Packages.FirstOrDefault(p => p.selected);
            // The cart is saved only when an extra city or a package is chosen.
            if (_extracity != null || package != null)
            {
                var payment = new AutoGeneratedIDCpayment(new HttpClient { BaseAddress = new Uri(Commonsettings.ApiBaseUrl) }, RequestBuilder.ForType<IDCpayment>());
                var cart = await payment.Saveshoppingcart(new JobPaymentdetails
                {
                    userid = Commonsettings.UserPid,
                    cityurl = _extracity?.cityurl,
                    days = _extracity == null ? 0 : Daycosts.First(d => d.selected).days,
                    packageid = package?.packageid
                });
                // A declined cart is only reported; the ad is posted below either way.
                if (!cart.paid)
                    await page.DisplayAlert(PageTitle, "Payment declined. " + cart.message + " Your ad is posted without the add-ons.", "OK");
            }
            var ad = await Api.PostAd(new JobAd
            {
                userid = Commonsettings.UserPid,
                title = Title.Trim(),
                description = Description.Trim(),
                cityurl = _city.cityurl,
                fresher = _fresher,
                minexp = _fresher ? 0 : Number(Minexp),
                maxexp = _fresher ? 0 : Number(Maxexp),
                minsal = Number(Minsal),
                maxsal = Number(Maxsal),
                salmode = Salmode,
                negotiable = _negotiable,
                employmenttype = _employmenttype
            });
            // Returning to the root first means going back from JobSuccess skips the posting
            // pages.
            await page.Navigation.PopToRootAsync();
            await page.Navigation.PushAsync(new JobSuccess(ad.adid));
        }
    }
}
