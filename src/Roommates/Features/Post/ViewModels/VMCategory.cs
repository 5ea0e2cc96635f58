using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.Roommates.Features.Post.Models;
using NRIApp.Roommates.Features.Post.Views;
using Xamarin.Forms;

namespace NRIApp.Roommates.Features.Post.ViewModels
{
    /// <summary>An offer or want type of a category; the chosen one shows in red.</summary>
    public class RMOfferWant : BaseViewModel
    {
        private Color _textcolor = Color.Black;

        public string type { get; set; }
        public Color textcolor { get => _textcolor; set => SetProperty(ref _textcolor, value); }
    }

    /// <summary>"What is your need?" (offerwant): the offer or want type of the new ad; Next goes on to lcf.</summary>
    public class VMCategory : BaseViewModel
    {
        /// <summary>The ad being posted, handed on to lcf's view model.</summary>
        public static Postfirst Draft;

        private RMOfferWant _chosen;
        private bool _nxtvisible;

        public List<RMOfferWant> offerwantlist { get; }
        public bool NxtVisible { get => _nxtvisible; set => SetProperty(ref _nxtvisible, value); }
        public ICommand offerwantTap { get; }
        public ICommand GotoNext { get; }

        public VMCategory(CategoryList catlist, int ismyneed)
        {
            offerwantlist = catlist.types.Select(t => new RMOfferWant { type = t }).ToList();
            offerwantTap = new Command<RMOfferWant>(item =>
            {
                _chosen = item;
                offerwantlist.ForEach(o => o.textcolor = o == item ? Color.FromHex("#E30045") : Color.Black);
                NxtVisible = true;
            });
            GotoNext = new Command(async () =>
            {
                Draft = new Postfirst { categoryid = catlist.categoryid, category = catlist.category, adtype = _chosen.type, ismyneed = ismyneed };
                await Application.Current.MainPage.Navigation.PushAsync(new lcf());
            });
        }
    }
}
