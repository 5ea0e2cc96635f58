using NRIApp.Helpers;
using NRIApp.Rentals.Features.List.Services;
using NRIApp.Rentals.Features.Post.Models;
using Refit;
using Xamarin.Forms;

namespace NRIApp.Rentals.Features.Post.Views
{
    /// <summary>The first step of a new rental ad: its property category, from the server's list.</summary>
    public class Category_RT : ContentPage
    {
        private readonly ListView categorylist = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };

        public Category_RT()
        {
            Title = "Post a Rentals ad";
            categorylist.ItemTemplate.SetBinding(TextCell.TextProperty, "category");
            categorylist.ItemTapped += async (sender, e) => await Navigation.PushAsync(new offerwant((RTCategoryList)e.Item));
            Content = new StackLayout { Children = { new Label { Margin = 10, Text = "Choose the category of your ad" }, categorylist } };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (categorylist.ItemsSource == null)
                categorylist.ItemsSource = (await RestService.For<IRentalApi>(Commonsettings.ApiBaseUrl).GetCategories()).ROW_DATA;
        }
    }
}
