/*
 * Builds the app's home screen as a master-detail page. The detail is a vertical grid of service
 * categories bound to the HomeViewModel's Categories, and the master is a column of buttons, one
 * per area or posting flow. Each button closes the menu and pushes a page that its factory builds
 * only when tapped. Tapping a category tile runs the view model's lscommand with that tile's item.
 * The Roommates and Rentals posting entries both use CategoryPage, each given a Refit call that
 * fetches its categories and a function that casts a chosen category to its offerwant page.
 */
using System;
using System.ComponentModel;
using NRIApp.Helpers;
using NRIApp.Rentals.Features.List.Views;
using NRIApp.Rentals.Features.List.Services;
using NRIApp.Rentals.Features.Post.Models;
using NRIApp.Roommates.Features.Post.Models;
using NRIApp.Roommates.Features.Post.Services;
using Refit;
using NRIApp.USHome.ViewModels;
using Xamarin.Forms;

namespace NRIApp.USHome.Views
{
    public partial class HomePage : MasterDetailPage, INotifyPropertyChanged
    {
        /// <summary>1 when a job seeker has just signed in; LocalJobs' Responsetq then opens the profile.</summary>
        public static int seekerlogincode = 0;

        /// <summary>
        /// Kept as a field so each tile's tap binding can reach the list's BindingContext, the
        /// HomeViewModel.
        /// </summary>
        private HVScrollGridView lslist;
        /// <summary>
        /// Filled by AddMenuEntry, so it must exist before the first entry is added.
        /// </summary>
        private StackLayout menu;

        public HomePage()
        {
            Title = "NRI";
            BindingContext = new HomeViewModel();

            lslist = new HVScrollGridView { ListOrientation = StackOrientation.Vertical };
            // "Categories" is resolved against the HomeViewModel that the list inherits as its
            // binding context.
            lslist.SetBinding(HVScrollGridView.ItemsSourceProperty, "Categories");
            lslist.ItemTemplate = CreateServiceItemTemplate();
            Detail = new ContentPage { Title = "Local Services", Content = lslist };

            // Created before the AddMenuEntry calls; each call adds to menu.Children and would
            // throw on a null menu.
            menu = new StackLayout();
            AddMenuEntry("Local Services", null);
            AddMenuEntry("Local Jobs", () => new LocalJobs.Features.Jobresume.Views.Resumelistings());
            AddMenuEntry("Rentals", () => new RentalList());
            AddMenuEntry("Roommates", () => new CategoryPage("Post a Roommates ad",
                async () => (await RestService.For<IRoommatePostApi>(Commonsettings.ApiBaseUrl).GetCategories()).ROW_DATA,
                category => new Roommates.Features.Post.Views.offerwant((CategoryList)category)));
            AddMenuEntry("Events", () => new Events.Features.Listing.Views.Listing());
            AddMenuEntry("DayCare", () => new DayCare.Features.List.Views.DaycareListing());
            // The user_id check runs at tap time, not at construction, so a sign-in made after
            // Home opened is honoured; without it Login1 is pushed instead. The cast to Page gives
            // both branches of the conditional one type.
            AddMenuEntry("My Needs", () => Application.Current.Properties.ContainsKey("user_id") ? new MyNeeds.Features.Views.MyNeeds() : (Page)new AppStart.Login1());
            AddMenuEntry("Favorites", () => Application.Current.Properties.ContainsKey("user_id") ? new Favorites() : (Page)new AppStart.Login1());
            AddMenuEntry("Post a Rentals ad", () => new CategoryPage("Post a Rentals ad",
                async () => (await RestService.For<IRentalApi>(Commonsettings.ApiBaseUrl).GetCategories()).ROW_DATA,
                category => new Rentals.Features.Post.Views.offerwant((RTCategoryList)category)));
            AddMenuEntry("Post a Job Ad", () => new LocalJobs.Features.Posting.Views.Jobdetails());
            AddMenuEntry("Post a DayCare ad", () => new DayCare.Features.Post.Views.PostFirst());
            Master = new ContentPage { Title = "Menu", Content = menu };
        }

        /// <summary>
        /// One menu entry per area and per posting flow; the entry opens the area's first page
        /// (Roommates, which has no listing, opens its posting flow). Local Services' first page is
        /// Home's own list of categories, which closing the menu shows.
        /// </summary>
        private void AddMenuEntry(string area, Func<Page> firstPage)
        {
            var entry = new Button { Text = area };
            entry.Clicked += async (sender, e) =>
            {
                // Closes the menu first; for Local Services, whose factory is null, this is the
                // whole action and leaves the category list showing.
                IsPresented = false;
                if (firstPage != null)
                    await Navigation.PushAsync(firstPage());
            };
            menu.Children.Add(entry);
        }

        private DataTemplate CreateServiceItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var tap = new TapGestureRecognizer();
                // A tile's own BindingContext is its category item, so the command is taken from
                // lslist's context instead, and "." passes the tapped item as the parameter.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.lscommand", source: lslist));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var icon = new Image
                {
                    Source = "TechnicalSupportServices.png",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 36
                };

                var caption = new Label
                {
                    Style = FindStyle("FontRegular"),
                    LineBreakMode = LineBreakMode.MiddleTruncation,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.FromRgb(50, 50, 52),
                    FontSize = 11
                };
                // Binds to each category item's primarytag property.
                caption.SetBinding(Label.TextProperty, "primarytag");

                var item = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    WidthRequest = 150,
                    Margin = new Thickness(10, 0, 10, 0)
                };
                item.GestureRecognizers.Add(tap);
                item.Children.Add(icon);
                item.Children.Add(caption);

                return new ContentView { Content = item };
            });
        }

        /// <summary>
        /// Looks in the page's resources first, then the application's. It returns null if the key
        /// is missing in both or the value is not a Style, and the label then keeps its default
        /// style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object pageStyle))
                return pageStyle as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appStyle))
                return appStyle as Style;
            return null;
        }
    }
}
