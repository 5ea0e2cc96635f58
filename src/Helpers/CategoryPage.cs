/*
 * Shows a list whose rows display each item's "category" text. The items come from the given
 * loader the first time the page appears, and a tap pushes the page that the next function builds
 * from the tapped item.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>The first step of a posting flow: the categories the server lists; a tap on one opens the next step.</summary>
    public class CategoryPage : ContentPage
    {
        private readonly ListView categorylist = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };
        private readonly Func<Task<IEnumerable>> _load;

        public CategoryPage(string title, Func<Task<IEnumerable>> load, Func<object, Page> next)
        {
            Title = title;
            _load = load;
            categorylist.ItemTemplate.SetBinding(TextCell.TextProperty, "category");
            categorylist.ItemTapped += async (sender, e) => await Navigation.PushAsync(next(e.Item));
            Content = new StackLayout { Children = { new Label { Margin = 10, Text = "Choose the category of your ad" }, categorylist } };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Returning to this page shows it again without reloading, because the list is filled
            // only while ItemsSource is still null.
            if (categorylist.ItemsSource == null)
                categorylist.ItemsSource = await _load();
        }
    }
}
