/*
 * Searches places by the typed name once the entry is completed and lists them by place name. A
 * tap stores the place in one of two spots, chosen by AppSettings.Navigationmodel, and pops back.
 * Post4thPrice's Next later copies the last known latitude, longitude and city into the draft.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.Features.LocationForMap.ViewModels;
using NRIApp.Helpers;
using NRIApp.Shared.Models;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Features.LocationForMap.Views
{
    public interface IPlaceApi
    {
        [Get("/places/search")]
        Task<List<MapOutputModel>> Search(string keyword);
    }

    /// <summary>
    /// The location picker: places found by name; the one tapped becomes the user's location
    /// (for Post4thPrice) or the service location (for Post5th), as AppSettings.Navigationmodel says.
    /// </summary>
    public class LocationForMapPage : ContentPage
    {
        private readonly Entry searchplace = new Entry { Placeholder = "Search a place" };
        private readonly ListView placelist = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };

        public LocationForMapPage()
        {
            Title = "Choose a place";
            placelist.ItemTemplate.SetBinding(TextCell.TextProperty, "placename");
            searchplace.Completed += async (sender, e) =>
                placelist.ItemsSource = await RestService.For<IPlaceApi>(Commonsettings.ApiBaseUrl).Search(searchplace.Text);
            placelist.ItemTapped += async (sender, e) =>
            {
                var place = (MapOutputModel)e.Item;
                // Only the exact value 'Post5th' selects the service location. Any other value,
                // including none, overwrites the user's own location.
                if (AppSettings.Navigationmodel == "Post5th")
                {
                    Location.latitude = place.latitude;
                    Location.longitude = place.longitude;
                    Location.placename = place.placename;
                }
                else
                {
                    // Both the current and the last known coordinates take the tapped place, so
                    // later readers of either see the same point.
                    AppSettings.Latitude = AppSettings.LastKnownLatitude = place.latitude;
                    AppSettings.Longitude = AppSettings.LastKnownLongitude = place.longitude;
                    AppSettings.LastKnownCity = place.placename;
                }
                await Navigation.PopAsync();
            };
            Content = new StackLayout { Padding = 10, Children = { searchplace, placelist } };
        }
    }
}
