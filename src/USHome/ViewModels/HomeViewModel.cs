/*
 * Loads the Local Services categories into Categories as soon as the view model is built. Tapping
 * a category copies its tag into LS_ViewModel's static fields, resets the search flag and filters,
 * then pushes LS_Listing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.ViewModels;
using NRIApp.LocalService.Features.Views.Listing;
using Xamarin.Forms;

namespace NRIApp.USHome.ViewModels
{
    /// <summary>
    /// Home: the Local Services categories, and the tap on one of them that lists its businesses
    /// in the user's city.
    /// </summary>
    public class HomeViewModel : BaseViewModel
    {
        private List<LS_Category> _categories;
        public List<LS_Category> Categories
        {
            get { return _categories; }
            set { SetProperty(ref _categories, value); }
        }

        public ICommand lscommand { get; }

        public HomeViewModel()
        {
            lscommand = new Command<LS_Category>(async category =>
            {
                // The static fields are set before the push so the new page starts from this
                // category. stagid gets the primary tag id too, so no subtag stays from an earlier
                // visit.
                LS_ViewModel.primarytag = category.primarytag;
                LS_ViewModel.primarytagid = category.primarytagid;
                LS_ViewModel.stagid = category.primarytagid;
                // Clearing the search flag and filters keeps an earlier search or filter from
                // narrowing the new category's listing.
                LS_Listing_Search.issearchtext = 0;
                LS_ViewModel.ClearFilter();
                await Application.Current.MainPage.Navigation.PushAsync(new LS_Listing());
            });
            // The load is not awaited, so the constructor returns at once. Categories stays null
            // until GetCategories completes.
            _ = LoadCategories();
        }

        public async Task LoadCategories()
        {
            // Public so it can be called again to reload. Each call replaces the whole list
            // through SetProperty.
            Categories = await LS_ViewModel.Api.GetCategories();
        }
    }
}
