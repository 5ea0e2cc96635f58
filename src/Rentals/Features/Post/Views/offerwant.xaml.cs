/*
 * Page that loads its compiled XAML and binds to a view model built from the category list passed
 * in.
 */
using NRIApp.Rentals.Features.Post.Models;
using NRIApp.Rentals.Features.Post.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Helpers;

namespace NRIApp.Rentals.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class offerwant : ContentPage
    {
       
        public offerwant(RTCategoryList rtlist)
        {
            InitializeComponent();
            // On iOS, pages pushed above this one show "Back" on their back button instead of this
            // page's title.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            // The XAML bindings resolve against this view model, which receives the caller's list.
            BindingContext = new VMRTCategory(rtlist);
            Title = "What is your need?";
        }
    }
}
