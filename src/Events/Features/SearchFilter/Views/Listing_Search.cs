/*
 * Checks the keyword, then hands the trimmed text to a new listing view model set on the shared
 * listing page before popping back to it. No results are shown on this page itself.
 */
using NRIApp.Events.Features.Listing.ViewModals;
using Xamarin.Forms;

namespace NRIApp.Events.Features.SearchFilter.Views
{
    /// <summary>Searches the events for a keyword; the listing then shows what holds it.</summary>
    public class Listing_Search : ContentPage
    {
        private readonly Entry txtsearch = new Entry { Placeholder = "Search events" };

        public Listing_Search()
        {
            var search = new Button { Text = "Search" };
            search.Clicked += async (sender, e) =>
            {
                // Empty or blank input stops with an alert, and '  yoga ' is searched as 'yoga'.
                if (string.IsNullOrWhiteSpace(txtsearch.Text))
                {
                    await DisplayAlert(Title, "Please enter a keyword.", "OK");
                    return;
                }
                Listing.Views.Listing.listingpage.BindingContext = new ListingViewModel(txtsearch.Text.Trim());
                await Navigation.PopAsync();
            };
            Content = new StackLayout { Padding = 10, Children = { txtsearch, search } };
        }
    }
}
