/*
 * Lists the offer or want types of one rental category as tappable items and colors the tapped
 * one. Next then opens the details step with a new RTResponse that carries the category id, the
 * category name and the chosen type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.Rentals.Features.Post.Models;
using NRIApp.Rentals.Features.Post.Views;
using Xamarin.Forms;

namespace NRIApp.Rentals.Features.Post.ViewModels
{
    /// <summary>"What is your need?" (offerwant): the offer or want type of the new ad's category; Next goes on to the ad's details.</summary>
    public class VMRTCategory : BaseViewModel
    {
        private readonly RTCategoryList _category;
        private offerorwant _chosen;
        private bool _nxtvisible;

        public List<offerorwant> offerwantlist { get; }
        public bool NxtVisible { get => _nxtvisible; set => SetProperty(ref _nxtvisible, value); }
        public ICommand offerwantTap { get; }
        public ICommand GotoNext { get; }

        public VMRTCategory(RTCategoryList rtlist)
        {
            _category = rtlist;
            // One item is made per type string, in the order the category lists them.
            offerwantlist = rtlist.types.Select(t => new offerorwant { type = t }).ToList();
            offerwantTap = new Command<offerorwant>(item =>
            {
                _chosen = item;
                // Only the tapped item gets "#E30045"; every other item goes back to black.
                offerwantlist.ForEach(o => o.textcolor = o == item ? Color.FromHex("#E30045") : Color.Black);
                NxtVisible = true;
            });
            // Next stays hidden until a type is tapped, since only the tap sets NxtVisible; the
            // category name is sent as property.
            GotoNext = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(
                new lcfsecond(new RTResponse { categoryid = _category.categoryid, property = _category.category, adtype = _chosen.type })));
        }
    }
}
