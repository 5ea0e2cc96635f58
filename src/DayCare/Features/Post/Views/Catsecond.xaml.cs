/*
 * Sets up the care-type page, whose binding context is a category view model built from the given
 * level and category list.
 */
using System;
using NRIApp.DayCare.Features.Post.Models;
using NRIApp.DayCare.Features.Post.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace NRIApp.DayCare.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Catsecond : ContentPage
    {
        public Catsecond(string Categorylevel, DC_CategoryList dctypes)
        {
            InitializeComponent();
            if (Device.RuntimePlatform == "iOS")
            {
                Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, "Back");
            }
            // When ismyneed is "1", isprefill is set to "0" on the caller's object itself, before
            // the view model receives it.
            if (dctypes.ismyneed == "1")
            {
                dctypes.isprefill = "0";
            }
            this.BindingContext = new VMCategory(Categorylevel, dctypes, 2);
            this.Title = "Care Type";
        }
    }
}
