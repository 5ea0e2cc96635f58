/*
 * A Xamarin.Forms page that binds to a VMCategory built from the given CategoryList and its
 * ismyneed flag, and sets its title and iOS back-button text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Roommates.Features.Post.Models;
using NRIApp.Roommates.Features.Post.ViewModels;

namespace NRIApp.Roommates.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class offerwant : ContentPage
    {
        public offerwant(CategoryList catlist)
        {
            InitializeComponent();
            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS this sets the back-button text shown on pages pushed on top of this one.
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            // catlist must not be null, because ismyneed is read from it here.
            BindingContext = new VMCategory(catlist, catlist.ismyneed);
            Title = "What is your need?";
        }
    }
}
