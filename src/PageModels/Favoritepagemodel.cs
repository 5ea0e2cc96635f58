/*
 * Loads the signed-in user's favorites from the favorites API into one FavoriteGroups object. Each
 * group's list, count, availability, open state and arrow icon are exposed as computed properties
 * read through that object. Every load, header toggle or removal ends in Changed, which raises a
 * change for every public non-command property, so the view rereads them all from the current
 * state. Item commands receive the tapped FavoriteItem and either push a page built from it, call
 * an API before navigating, or remove the item and reload the whole set. The first load starts in
 * the constructor without being awaited.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Events.Features.Detail.Views;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Detail.Models;
using NRIApp.LocalJobs.Features.Detail.Services;
using NRIApp.LocalJobs.Features.Detail.Views;
using NRIApp.LocalService.Features.Views.Detail;
using NRIApp.LocalService.Features.Views.Leadform;
using NRIApp.LocalService.ViewModel;
using NRIApp.Rentals.Features.List.ViewModels;
using NRIApp.Rentals.Features.List.Views;
using NRIApp.Roommates.Features.List.Views;
using NRIApp.USHome.Models;
using NRIApp.USHome.Services;
using Refit;
using Xamarin.Forms;

namespace NRIApp.PageModels
{
    /// <summary>
    /// Favorites: the signed-in user's saved items in five groups (Local Services, Tech Jobs,
    /// Roommates, Rentals, Events), each opened or closed by its header; opening an item's page,
    /// contacting its lister, removing it.
    /// </summary>
    public class Favoritepagemodel : BaseViewModel
    {
        /// <summary>
        /// Holds the keys ("ls", "training", "rm", "rt", "ev") of the groups whose sections are
        /// expanded; the same keys name the FavoriteGroups lists. Every group starts closed because
        /// the set starts empty.
        /// </summary>
        private readonly HashSet<string> _open = new HashSet<string>();
        /// <summary>
        /// Replaced whole by each Load; every list property below reads through it, so none of them
        /// keeps an older list.
        /// </summary>
        private FavoriteGroups _groups = new FavoriteGroups();
        private bool _isRefreshing;

        public List<FavoriteItem> Servicesfavorite => _groups.ls;
        public List<FavoriteItem> Techjobsfavorite => _groups.training;
        public List<FavoriteItem> Roommatefavorite => _groups.rm;
        public List<FavoriteItem> Rentalfavorite => _groups.rt;
        public List<FavoriteItem> Eventsfavorite => _groups.ev;
        /// <summary>
        /// A null list gives null from ?., and null &gt; 0 is false, so a missing group counts as
        /// unavailable.
        /// </summary>
        public bool Servicesavail => Servicesfavorite?.Count > 0;
        public bool Techjobsavail => Techjobsfavorite?.Count > 0;
        public bool Roommatesavail => Roommatefavorite?.Count > 0;
        public bool Rentalsavail => Rentalfavorite?.Count > 0;
        public bool Eventsavail => Eventsfavorite?.Count > 0;
        /// <summary>
        /// Null when the group's list is null, otherwise the count as text, e.g. "3".
        /// </summary>
        public string Servicecount => Servicesfavorite?.Count.ToString();
        public string Techjobscount => Techjobsfavorite?.Count.ToString();
        public string Roommatecount => Roommatefavorite?.Count.ToString();
        public string Rentalcount => Rentalfavorite?.Count.ToString();
        public string Eventcount => Eventsfavorite?.Count.ToString();
        public bool Servicedata => _open.Contains("ls");
        public bool Techjobsdata => _open.Contains("training");
        public bool Roommatesdata => _open.Contains("rm");
        public bool Rentalsdata => _open.Contains("rt");
        public bool Eventsdata => _open.Contains("ev");
        public string Servicesicon => Arrow("ls");
        public string Techjobsicon => Arrow("training");
        public string Roommatesicon => Arrow("rm");
        public string Rentalsicon => Arrow("rt");
        public string Eventsicon => Arrow("ev");
        /// <summary>No saved item in any group.</summary>
        public bool Nolistvisible => _groups.ls != null && !(Servicesavail || Techjobsavail || Roommatesavail || Rentalsavail || Eventsavail);
        /// <summary>
        /// Bound to pull-to-refresh; RefreshCommand sets it back to false once its reload ends.
        /// </summary>
        public bool IsRefreshing { get => _isRefreshing; set => SetProperty(ref _isRefreshing, value); }

        public ICommand Servicesopenclose { get; }
        public ICommand Techjobsopenclose { get; }
        public ICommand Roommatesopenclose { get; }
        public ICommand Rentalsopenclose { get; }
        public ICommand Eventsopenclose { get; }
        public ICommand Favoritetolsdetail { get; }
        public ICommand Favoritetotrainingdetail { get; }
        public ICommand Favoritetorommatedetail { get; }
        public ICommand Favoritetorentaldetail { get; }
        public ICommand Favoritetoeventdetail { get; }
        public ICommand Favoritetolsdelete { get; }
        public ICommand Favoritetotrainingdelete { get; }
        public ICommand Favoritetoroommatedelete { get; }
        public ICommand Favoritetorentaldelete { get; }
        public ICommand Favoritetoeventdelete { get; }
        public ICommand Favoritetolsrespform { get; }
        public ICommand Favoritetotrainingrespform { get; }
        public ICommand Favoritetorommaterespform { get; }
        public ICommand Favoritetorentalrespform { get; }
        public ICommand RefreshCommand { get; }

        public Favoritepagemodel()
        {
            // Each header command toggles one group key, and that key must match the one used by
            // the same group's Data and icon properties.
            Servicesopenclose = new Command(() => Toggle("ls"));
            Techjobsopenclose = new Command(() => Toggle("training"));
            Roommatesopenclose = new Command(() => Toggle("rm"));
            Rentalsopenclose = new Command(() => Toggle("rt"));
            Eventsopenclose = new Command(() => Toggle("ev"));
            // The factory passed to Open runs only at tap time, with the tapped item as its
            // argument.
            Favoritetolsdetail = Open(item => new LS_Detail { BindingContext = new ChildViewModel(item.itemid) });
            Favoritetotrainingdetail = Open(item => new JobDetails(item.itemid));
            Favoritetorommatedetail = Open(item => new DetailRMList(item.itemid));
            Favoritetorentaldetail = Open(item => new DetailRentalList { BindingContext = new VMRT_Detail(item.itemid, 0, 0, 0) });
            // Event pages are built from the item's embedded eventdetail and its isregister flag
            // rather than from itemid.
            Favoritetoeventdetail = Open(item => new Detail(item.eventdetail, item.eventdetail.isregister));
            Favoritetolsrespform = Open(item => new LS_Leadform(item.itemid, item.title, null));
            Favoritetotrainingrespform = new Command<FavoriteItem>(async item =>
            {
                // The job application is sent with the user's pid before any navigation; if this
                // call throws, Responsetq is not pushed.
                await RestService.For<IJobDetailApi>(Commonsettings.ApiBaseUrl).Apply(item.itemid, new JobNote { userid = Commonsettings.UserPid });
                // Set before the push so the new page can read it; dtlpagecode is a static field
                // shared by every Responsetq.
                Responsetq.dtlpagecode = 0;
                await Navigation.PushAsync(new Responsetq());
            });
            Favoritetorommaterespform = Open(item => new Contact_RM(item.itemid));
            Favoritetorentalrespform = Open(item => new Contact_RT(item.itemid));
            // One command instance serves all five delete bindings, because Remove takes the group
            // from the item itself.
            Favoritetolsdelete = Favoritetotrainingdelete = Favoritetoroommatedelete = Favoritetorentaldelete = Favoritetoeventdelete =
                new Command<FavoriteItem>(async item => await Remove(item));
            // IsRefreshing is cleared only after Load finishes, so the refresh indicator covers
            // the whole reload.
            RefreshCommand = new Command(async () => { await Load(); IsRefreshing = false; });
            // Not awaited, so the page can appear before data arrives; until Load calls Changed,
            // the properties reflect the initial FavoriteGroups.
            _ = Load();
        }

        /// <summary>
        /// Read on every use, so it always targets the current main page's navigation stack.
        /// </summary>
        private static INavigation Navigation => Application.Current.MainPage.Navigation;

        /// <summary>
        /// Built anew on each call with the current user pid.
        /// </summary>
        public MenuProperties Getmenuproperties() => new MenuProperties { userid = Commonsettings.UserPid };

        /// <summary>
        /// Turns a page factory into a command that takes the tapped FavoriteItem and pushes the
        /// page the factory returns.
        /// </summary>
        private static ICommand Open(System.Func<FavoriteItem, Page> page) =>
            new Command<FavoriteItem>(async item => await Navigation.PushAsync(page(item)));

        /// <summary>
        /// Example: after Toggle("rt") opens Rentals, Rentalsicon returns "uparrow.png"; a closed
        /// group returns "downarrow.png".
        /// </summary>
        private string Arrow(string group) => _open.Contains(group) ? "uparrow.png" : "downarrow.png";

        private void Changed()
        {
            // Reflection lists the public properties, so one call raises every list, count, flag
            // and icon together; commands are skipped because they never change.
            foreach (var property in GetType().GetProperties().Where(p => p.PropertyType != typeof(ICommand)))
                OnPropertyChanged(property.Name);
        }

        private void Toggle(string group)
        {
            // Remove returns false when the key was absent, so one call flips the group: closed
            // becomes open and open becomes closed.
            if (!_open.Remove(group))
                _open.Add(group);
            Changed();
        }

        private async Task Load()
        {
            // All five groups are replaced at once by the server's answer for the current user
            // pid.
            _groups = await RestService.For<IFavoritesApi>(Commonsettings.ApiBaseUrl).GetFavorites(Commonsettings.UserPid);
            Changed();
        }

        private async Task Remove(FavoriteItem item)
        {
            // Deletes by the item's own group and itemid, then reloads everything instead of
            // editing a local list, so the counts and Nolistvisible come from the server's answer.
            await RestService.For<IFavoritesApi>(Commonsettings.ApiBaseUrl).Remove(item.group, item.itemid, Commonsettings.UserPid);
            await Load();
        }
    }
}
