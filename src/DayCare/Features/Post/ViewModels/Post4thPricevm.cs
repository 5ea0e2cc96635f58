using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NRIApp.DayCare.Features.Post.Models;
using NRIApp.DayCare.Features.Post.Views;
using NRIApp.DayCare.Features.Share.Models;
using NRIApp.Features.LocationForMap.ViewModels;
using NRIApp.Helpers;
using NRIApp.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace NRIApp.DayCare.Features.Post.ViewModels
{
    /// <summary>
    /// Post4thPrice and Post5th, which share it (as `value`): the weekly prices per age group,
    /// meals and home visits, the provider's location, the service location and the map's type.
    /// </summary>
    public class Post4thPricevm : BaseViewModel
    {
        private readonly Post4thPrice _page;
        private MapType _maptype;

        public Post4thPricevm(Post4thPrice page)
        {
            _page = page;
        }

        public Post4thPricevm value => this;
        public DCPost Draft => VMCategory.Draft;
        public MapType maptype { get => _maptype; set => SetProperty(ref _maptype, value); }
        /// <summary>"true" while a map type change is under way, so that Post5th keeps its location.</summary>
        public string maptypechange { get; set; }
        public bool Islocationclick { get; set; }
        public servicelocation servicelocation { get => Draft.servicelocation; set => Draft.servicelocation = value; }
        public List<MapOutputModel> MapsList { get; } = new List<MapOutputModel>();

        public void Maptype(int index)
        {
            maptype = (MapType)index;
        }

        /// <summary>Next on Post4thPrice (once a price is given) opens Post5th; Next on Post5th opens the payment.</summary>
        public bool NextClicked
        {
            set { if (value) _ = Next(); }
        }

        private async Task Next()
        {
            var navigation = Application.Current.MainPage.Navigation;
            if (navigation.NavigationStack.LastOrDefault() is Post5th)
            {
                await navigation.PushAsync(new Payment_dc());
                return;
            }
            var prices = new[] { Draft.childrenprice, Draft.toddlerprice, Draft.infantprice };
            if (!prices.Any(price => decimal.TryParse(price, out decimal amount) && amount > 0))
            {
                await _page.DisplayAlert(LocalizeResources.Localize("DAYCARE"), "Please enter the weekly price for at least one age group.", "OK");
                return;
            }
            Draft.latitude = AppSettings.LastKnownLatitude;
            Draft.longitude = AppSettings.LastKnownLongitude;
            Draft.placename = AppSettings.LastKnownCity;
            _page.Handle_Nexthandle_Clicked(_page, EventArgs.Empty);
        }
    }
}
