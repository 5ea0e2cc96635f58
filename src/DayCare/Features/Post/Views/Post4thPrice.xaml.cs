/*
 * Shows a day-care posting step with a map of the user's location, localized labels and a map-type
 * picker, all bound to a Post4thPricevm that is given this page. The constructor resets the
 * last-known coordinates in AppSettings to the saved ones. Each OnAppearing reads those
 * coordinates back to centre the map, so a place chosen in LocationForMapPage (opened with
 * Navigationmodel set to "Post4thPrice") shows when the user returns. The same view model is then
 * handed on to Post5th.
 */
using System;
using NRIApp.Features.LocationForMap.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Maps;
using NRIApp.Features.LocationForMap.ViewModels;
using NRIApp.DayCare.Features.Post.ViewModels;
using NRIApp.Shared.Models;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class Post4thPrice : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Holds the coordinates and place name shown on the map, kept in step with
        /// currentlocation's text.
        /// </summary>
        MapOutputModel mapOutput = new MapOutputModel();
        Post4thPricevm value;
        public Post4thPrice()
        {
            InitializeComponent();
            this.Title = LocalizeResources.Localize("DAYCARE");
            // Chained assignment: the saved coordinates overwrite the last-known ones and are also
            // copied here, so a place picked on an earlier visit is dropped whenever the page is
            // built.
            mapOutput.latitude = AppSettings.LastKnownLatitude = AppSettings.Latitude;
            mapOutput.longitude = AppSettings.LastKnownLongitude = AppSettings.Longitude;
            mapOutput.placename = currentlocation.Text = AppSettings.LastKnownCity;
            Title = LocalizeResources.Localize("DAYCARE");
            children.Text = LocalizeResources.Localize("children");
            toddlers.Text = LocalizeResources.Localize("toddlers");
            Infants.Text = LocalizeResources.Localize("Infants");
            ChinSucdollared.Text = LocalizeResources.Localize("ChinSucdollared");
            Maltreat.Text = LocalizeResources.Localize("Maltreat");
            yourlocation.Text = LocalizeResources.Localize("yourlocation");
            selecthere.Text = LocalizeResources.Localize("selecthere");
            Homevisit.Text = LocalizeResources.Localize("Homevisit");
            Nextbutton.Text = LocalizeResources.Localize("Nextbutton");

            this.BindingContext = value = new Post4thPricevm(this);
        }
        protected override void OnAppearing()
        {
            // The last-known place is the one the location picker last chose (or the saved one).
            mapOutput.latitude = AppSettings.LastKnownLatitude;
            mapOutput.longitude = AppSettings.LastKnownLongitude;
            mapOutput.placename = currentlocation.Text = AppSettings.LastKnownCity;
            mapcurrent.Position = new Xamarin.Forms.Maps.Position(mapOutput.latitude, mapOutput.longitude);
            base.OnAppearing();
        }

        private async void Handle_Clicked(object sender, System.EventArgs e)
        {
            value.NextClicked = true;
            this.BindingContext = value;
        }

        public void Handle_Nexthandle_Clicked(object sender, System.EventArgs e)
        {
            // Passes this page's own view model on, so Post5th starts from the same data; the push
            // is not awaited.
            Navigation.PushAsync(new Post5th(value));
        }

        private async void Handle_Clickedmove(object sender, System.EventArgs e)
        {
            // Records which page opened the location picker; it is set before the picker is
            // pushed.
            AppSettings.Navigationmodel = "Post4thPrice";
            await Navigation.PushAsync(new LocationForMapPage());
        }

        public void MaptypePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Marks this as a map-type switch with the string "true" before the view model applies
            // the picker's index.
            value.maptypechange = "true";
            value.Maptype(typecount.SelectedIndex);
        }
    }
}
