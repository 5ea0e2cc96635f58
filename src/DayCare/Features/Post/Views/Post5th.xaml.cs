/*
 * Shows where the day-care service is given, on a map bound to the object that the passed
 * Post4thPricevm exposes as value. On first entry the constructor seeds that object's
 * servicelocation from the saved coordinates and resets the shared Location to latitude and
 * longitude 0 with no place name. Each OnAppearing copies Location into servicelocation, uses the
 * seeded values for any part still unset, and centres the map there. Opening LocationForMapPage
 * first sets Islocationclick and sets Navigationmodel to "Post5th".
 */
using System;
using NRIApp.Features.LocationForMap.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Features.LocationForMap.ViewModels;
using NRIApp.DayCare.Features.Post.ViewModels;
using NRIApp.DayCare.Features.Share.Models;
using NRIApp.Shared.Models;
using Xamarin.Forms.Maps;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class Post5th : Xamarin.Forms.ContentPage
    {
        MapOutputModel mapOutput = new MapOutputModel();
        Post4thPricevm value;
        public Post5th(Post4thPricevm value2)
        {
            InitializeComponent();
            Title = LocalizeResources.Localize("DAYCARE");
           
            // Binds to value2's value property, not to value2 itself, so every later read and
            // write on this page goes to that object.
            BindingContext=this.value = value2.value;
                infotext.Text = LocalizeResources.Localize("infotext");
            Nxtbutton.Text = LocalizeResources.Localize("Nxtbutton");
        // The service location is seeded only once; on a later visit the user's earlier choice is
        // kept and centres the map.
        if(this.value.servicelocation == null)
            {
                this.value.servicelocation = new NRIApp.DayCare.Features.Share.Models.servicelocation();
                // Zero and null act as "not picked yet" markers, which OnAppearing replaces with
                // mapOutput's values.
                Location.latitude = Location.longitude = 0;
                Location.placename = null;
                mapOutput.latitude = AppSettings.LastKnownLatitude = AppSettings.Latitude;
                mapOutput.longitude = AppSettings.LastKnownLongitude = AppSettings.Longitude;
                mapOutput.placename = currentlocation.Text = AppSettings.LastKnownCity;
                this.value.servicelocation.bookinglatitude = mapOutput.latitude;
                this.value.servicelocation.bookinglongitude = mapOutput.longitude;
                this.value.servicelocation.placename = mapOutput.placename;
            }
            else
            {
                mapOutput.latitude = this.value.servicelocation.bookinglatitude;
                mapOutput.longitude = this.value.servicelocation.bookinglongitude;
                mapOutput.placename = currentlocation.Text = this.value.servicelocation.placename;
            }
            
        }

        protected override void OnAppearing()
        {

            // A "true" flag is used up once: it goes back to "false", and on this appearance the
            // location and the map are left as they were.
            if (value.maptypechange == "true")
            {
                value.maptypechange = "false";
                return;
            }
            // Example: if Location is still 0,0 from the constructor, the seeded coordinates in
            // mapOutput are used, so the map centres on the saved location.
            if (Location.latitude == 0)
                Location.latitude = mapOutput.latitude;
            if (Location.longitude == 0)
                Location.longitude = mapOutput.longitude;

            // A place picked on the map for this page is the service location; until then, the
            // seeded one.
            if (Location.placename == null)
                Location.placename = mapOutput.placename;
            value.servicelocation.bookinglatitude = Location.latitude;
            value.servicelocation.bookinglongitude = Location.longitude;
            value.servicelocation.placename = currentlocation.Text = Location.placename;
            mapcurrent.Position = new Position(Location.latitude, Location.longitude);
            // When the list exists it is emptied on each appearance; a null list stays null.
            if (value.MapsList != null)
            {
                value.MapsList.Clear();
            }
            base.OnAppearing();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            value.NextClicked = true;
            this.BindingContext = value;
        }

        public void MaptypePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            value.Maptype(typecount.SelectedIndex);
        }
        private async void Handle_Clickedmove(object sender, System.EventArgs e)
        {
            this.value.Islocationclick = true;
            AppSettings.Navigationmodel = "Post5th";
            await Navigation.PushAsync(new LocationForMapPage());
        }
    }
}
