/*
 * Drives both levels of the category choice with one type. Level '1' fetches the categories from
 * the server and pushes a level-2 page for the tapped one. Any other level lists that category's
 * care types, and a tap writes the category and care type into the shared static Draft before
 * moving on to the price page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.DayCare.Features.Post.Models;
using NRIApp.DayCare.Features.Post.Views;
using NRIApp.DayCare.Services;
using NRIApp.Helpers;
using Refit;
using Xamarin.Forms;

namespace NRIApp.DayCare.Features.Post.ViewModels
{
    /// <summary>
    /// Catsecond: at level 1 the daycare categories the server lists, at level 2 the care types
    /// of the chosen category; a care type completes the category part of the ad being posted.
    /// </summary>
    public class VMCategory : BaseViewModel
    {
        /// <summary>The ad being posted.</summary>
        public static DCPost Draft = new DCPost();

        private readonly DC_CategoryList _category;
        private List<DC_CategoryList> _types;

        public List<DC_CategoryList> GetTypes { get => _types; set => SetProperty(ref _types, value); }
        public bool MyneedsNxtVisible { get; }
        public ICommand CareType { get; }
        public ICommand needGotoNext { get; }

        public VMCategory(string level, DC_CategoryList dctypes, int step)
        {
            _category = dctypes;
            MyneedsNxtVisible = dctypes.ismyneed == "1";
            // needGotoNext pushes the price page without writing anything into Draft.
            needGotoNext = new Command(async () => await Navigation.PushAsync(new Post4thPrice()));
            if (level == "1")
            {
                CareType = new Command<DC_CategoryList>(async category => await Navigation.PushAsync(new Catsecond("2", category)));
                _ = LoadCategories();
            }
            else
            {
                // Each care type string becomes a row whose categoryname is that string. For types
                // ['Full time', 'Part time'], two rows appear, and tapping the second sets
                // Draft.caretype to 'Part time'.
                GetTypes = dctypes.types.Select(type => new DC_CategoryList { categoryname = type }).ToList();
                CareType = new Command<DC_CategoryList>(async type => await Choose(type));
            }
        }

        private static INavigation Navigation => Application.Current.MainPage.Navigation;

        private async Task LoadCategories()
        {
            GetTypes = await RestService.For<IDaycareApi>(Commonsettings.ApiBaseUrl).GetCategories();
        }

        private async Task Choose(DC_CategoryList type)
        {
            // _category is the category this level-2 page was opened for, so its id and name go
            // into the draft together with the tapped type.
            Draft.categoryid = _category.categoryid;
            Draft.categoryname = _category.categoryname;
            Draft.caretype = type.categoryname;
            await Navigation.PushAsync(new Post4thPrice());
        }
    }
}
