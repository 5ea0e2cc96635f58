/*
 * Builds the Favorites page in code: a pull-to-refresh scroll area holding five collapsible
 * favorite groups (Local Services, Tech Jobs, Roommates, Rentals, Events), plus a "no records"
 * block, all bound to a Favoritepagemodel. InitializeComponent creates every view and calls
 * AddFavoriteSection once per group. Each call binds that group's visibility, header tap command,
 * count, icon and items to view-model paths. The constructor must run InitializeComponent before
 * touching listroommates, and it sets BindingContext last so every binding resolves against that
 * model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using Plugin.Connectivity;
using Newtonsoft.Json;


using Plugin.Settings;
using NRIApp.Helpers;
using Plugin.Share;

using Plugin.Share.Abstractions;
using NRIApp.PageModels;
using NRIApp.USHome.Views;

namespace NRIApp.USHome.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Favorites : ContentPage
	{
        /// <summary>
        /// Created in InitializeComponent; favoritelist must exist before any AddFavoriteSection
        /// call, since each call appends its section to it.
        /// </summary>
        private StackLayout favoritelist, Nolistblk;
        /// <summary>
        /// One grid per group, each bound to that group's favorites list and given a card template
        /// by AddFavoriteSection.
        /// </summary>
        private HVScrollGridView listservicedata, listtechjobsdata, listroomatesdata, listrentalsdata, listeventdata;
        /// <summary>
        /// Wraps the scroll view and is null until InitializeComponent runs.
        /// </summary>
        private PullToRefreshLayoutView listroommates;

        public Favorites()
        {
            // This InitializeComponent is the page's own method below.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);
            Title = "Favorites";
            // Needs listroommates, which exists only after InitializeComponent above.
            listroommates.SetBinding(PullToRefreshLayoutView.RefreshCommandProperty, new Binding("RefreshCommand"));
            ToolbarItems.Add(new ToolbarItem("Home", null, () => Handle_Home(this, EventArgs.Empty)));
            // Assigned after all bindings are declared; they resolve once this context is set, so
            // Favoritepagemodel must expose the paths they name.
            BindingContext = new Favoritepagemodel();
        }

        /// <summary>The holders of the five groups' card builders, as InitializeComponent creates them.</summary>
        private abstract class CardTemplate
        {
            internal Favorites root;
            internal object[] parentValues;
            /// <summary>
            /// Called each time a grid's DataTemplate needs a new card view.
            /// </summary>
            internal abstract object LoadDataTemplate();
        }

        private sealed class ServiceTemplate : CardTemplate { internal override object LoadDataTemplate() => new FavoriteServiceCard(); }
        private sealed class TechJobTemplate : CardTemplate { internal override object LoadDataTemplate() => root.CreateTechJobTemplate().CreateContent(); }
        private sealed class RoommateTemplate : CardTemplate { internal override object LoadDataTemplate() => root.CreateRoommateTemplate().CreateContent(); }
        private sealed class RentalTemplate : CardTemplate { internal override object LoadDataTemplate() => root.LoadFavoriteRentalTemplate(); }
        private sealed class EventTemplate : CardTemplate { internal override object LoadDataTemplate() => root.LoadFavoriteItemTemplate(); }

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, true);

            var rootLayout = new StackLayout { BackgroundColor = Color.FromHex("#ECF2F4") };
            var scrollView = new ScrollView();

            favoritelist = new StackLayout
            {
                Padding = new Thickness(5, 10, 5, 0),
                IsVisible = true
            };

            listservicedata = new HVScrollGridView();
            AddFavoriteSection(rootLayout, scrollView, listservicedata, "Local Services",
                "Servicesavail", "Servicesopenclose", "Servicecount", "Servicesicon", "Servicedata", "Servicesfavorite",
                parentValues => new ServiceTemplate { root = this, parentValues = parentValues }.LoadDataTemplate);

            listtechjobsdata = new HVScrollGridView();
            AddFavoriteSection(rootLayout, scrollView, listtechjobsdata, "Tech Jobs",
                "Techjobsavail", "Techjobsopenclose", "Techjobscount", "Techjobsicon", "Techjobsdata", "Techjobsfavorite",
                parentValues => new TechJobTemplate { root = this, parentValues = parentValues }.LoadDataTemplate);

            listroomatesdata = new HVScrollGridView();
            AddFavoriteSection(rootLayout, scrollView, listroomatesdata, "Roommates",
                "Roommatesavail", "Roommatesopenclose", "Roommatecount", "Roommatesicon", "Roommatesdata", "Roommatefavorite",
                parentValues => new RoommateTemplate { root = this, parentValues = parentValues }.LoadDataTemplate);

            listrentalsdata = new HVScrollGridView();
            AddFavoriteSection(rootLayout, scrollView, listrentalsdata, "Rentals",
                "Rentalsavail", "Rentalsopenclose", "Rentalcount", "Rentalsicon", "Rentalsdata", "Rentalfavorite",
                parentValues => new RentalTemplate { root = this, parentValues = parentValues }.LoadDataTemplate);

            listeventdata = new HVScrollGridView();
            AddFavoriteSection(rootLayout, scrollView, listeventdata, "Events",
                "Eventsavail", "Eventsopenclose", "Eventcount", "Eventsicon", "Eventsdata", "Eventsfavorite",
                parentValues => new EventTemplate { root = this, parentValues = parentValues }.LoadDataTemplate);

            scrollView.Content = favoritelist;
            listroommates = new PullToRefreshLayoutView { Content = scrollView };
            rootLayout.Children.Add(listroommates);

            Nolistblk = new StackLayout
            {
                BackgroundColor = Color.FromHex("#FDFCEC"),
                Margin = new Thickness(0, -15, 0, 0),
                Padding = new Thickness(5, 0, 5, 0),
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Nolistblk.SetBinding(IsVisibleProperty, "Nolistvisible");

            var noListBackground = new StackLayout
            {
                BackgroundColor = Color.FromHex("#FDFCEC"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var noListContent = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            noListContent.Children.Add(new Image
            {
                Source = ImageSource.FromFile("NoListing.png"),
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(50, 0, 50, 20)
            });

            noListContent.Children.Add(new Label
            {
                Text = "Sorry!",
                FontSize = 26,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#683F4F"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            });

            noListContent.Children.Add(new Label
            {
                Text = "You do not have records.",
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                Margin = new Thickness(10, 0, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center
            });

            noListBackground.Children.Add(noListContent);
            Nolistblk.Children.Add(noListBackground);
            rootLayout.Children.Add(Nolistblk);

            Content = rootLayout;
        }

        /// <summary>
        /// Builds one group: a section shown while availablePath is true, a tappable header with
        /// title, count badge and icon, and a holder whose grid is shown while dataPath is true.
        /// Sections stack in favoritelist in call order.
        /// </summary>
        private void AddFavoriteSection(StackLayout rootLayout, ScrollView scrollView, HVScrollGridView grid, string title,
            string availablePath, string toggleCommandPath, string countPath, string iconPath, string dataPath, string favoritePath,
            Func<object[], Func<object>> createTemplateLoader)
        {
            var section = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5)
            };
            section.SetBinding(VisualElement.IsVisibleProperty, availablePath);

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White
            };

            var headerTap = new TapGestureRecognizer();
            // Tapping anywhere on the header runs the bound toggle command, for example
            // Servicesopenclose for Local Services.
            headerTap.SetBinding(TapGestureRecognizer.CommandProperty, toggleCommandPath);
            header.GestureRecognizers.Add(headerTap);

            header.Children.Add(new BoxView
            {
                BackgroundColor = Color.FromHex("#03A497"),
                WidthRequest = 2,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });

            header.Children.Add(new Label
            {
                Text = title,
                FontSize = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = Color.FromHex("#03A497"),
                Margin = new Thickness(10)
            });

            var countLabel = new Label();
            countLabel.SetBinding(Label.TextProperty, countPath);
            countLabel.FontSize = 11;
            countLabel.Style = (Style)Application.Current.Resources["FontRegular"];
            countLabel.TextColor = Color.White;
            countLabel.HorizontalOptions = LayoutOptions.Center;
            countLabel.VerticalOptions = LayoutOptions.Center;

            // The -10 left margin cancels the title label's 10-unit right margin, so the badge
            // sits right against the title.
            header.Children.Add(new Frame
            {
                BackgroundColor = Color.FromHex("#45A455"),
                CornerRadius = 8,
                HasShadow = false,
                WidthRequest = 22,
                HeightRequest = 22,
                Padding = new Thickness(0),
                Margin = new Thickness(-10, 5, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                Content = countLabel
            });

            var icon = new Image();
            icon.SetBinding(Image.SourceProperty, iconPath);
            icon.HorizontalOptions = LayoutOptions.EndAndExpand;
            icon.VerticalOptions = LayoutOptions.Center;
            icon.HeightRequest = 18;
            icon.WidthRequest = 18;
            icon.Margin = new Thickness(0, 0, 20, 0);
            header.Children.Add(icon);

            section.Children.Add(header);

            var holder = new StackLayout();
            holder.SetBinding(VisualElement.IsVisibleProperty, dataPath);

            // Both holder and grid follow dataPath, so a collapsed group hides its items.
            grid.SetBinding(VisualElement.IsVisibleProperty, dataPath);
            grid.SetBinding(HVScrollGridView.ItemsSourceProperty, favoritePath);

            // loadItem is declared first so the DataTemplate lambda can capture it, because the
            // template must exist before the loader: it goes into the values array handed to the
            // builder. The lambda runs only when a card is created, after loadItem is set below.
            Func<object> loadItem = null;
            var template = new DataTemplate(() => loadItem());
            loadItem = createTemplateLoader(new object[] { template, grid, holder, section, favoritelist, scrollView, rootLayout, this });
            // Set after loadItem is assigned, so the grid never calls a null loader.
            grid.SetValue(HVScrollGridView.ItemTemplateProperty, template);

            holder.Children.Add(grid);
            section.Children.Add(holder);
            favoritelist.Children.Add(section);
        }

    }
}
