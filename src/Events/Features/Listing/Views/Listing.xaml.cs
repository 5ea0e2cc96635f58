/*
 * Builds an event listing page in code, binding every visible section and command to properties of
 * a ListingViewModel. Bound flags switch between the scrolling banner-and-events view, the
 * empty-state panel and two alternative bottom bars. The back-button setting read when the page
 * appears is written back when it disappears, and Visit pushes the search page.
 */
using NRIApp.Events.Features.Listing.ViewModals;
using NRIApp.Events.Features.SearchFilter.Views;
using NRIApp.Events.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Events.Features.Listing.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Listing : ContentPage
    {
        /// <summary>
        /// Reassigned by each constructor call, so it refers to the most recently created page.
        /// </summary>
        public static Listing listingpage;

        NRIApp.Helpers.HVScrollGridView lslist;
        NRIApp.Helpers.HVScrollGridView listdata;
        Label eventtag;

        public Listing()
        {
            InitializeComponent();
            listingpage = this;
            // Bindings set during InitializeComponent resolve once this context is assigned.
            BindingContext = new ListingViewModel();

                NavigationPage.SetHasNavigationBar(this, true);
        }

        void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("Converter", new NRIApp.Helpers.ImageSourceConverter());
            NavigationPage.SetHasNavigationBar(this, true);

            var searchItem = new ToolbarItem
            {
                Icon = "search24.png",
                Priority = 1
            };
            searchItem.SetBinding(MenuItem.CommandProperty, "Clicklistingsearch");
            ToolbarItems.Add(searchItem);

            // Banner strip
            lslist = new NRIApp.Helpers.HVScrollGridView
            {
                ListOrientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start
            };
            lslist.SetBinding(NRIApp.Helpers.HVScrollGridView.ItemsSourceProperty, "Eventsbanner");
            lslist.SetValue(NRIApp.Helpers.HVScrollGridView.ItemTemplateProperty, CreateBannerTemplate());

            var bannerLayout = new StackLayout();
            bannerLayout.SetBinding(VisualElement.IsVisibleProperty, "Ishomebanneravail");
            bannerLayout.Children.Add(lslist);

            // Section header
            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White
            };
            headerLayout.Children.Add(new BoxView
            {
                BackgroundColor = Color.FromHex("#03A497"),
                WidthRequest = 2,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            headerLayout.Children.Add(new Label
            {
                Text = "Upcoming Events ",
                Style = (Style)Application.Current.Resources["FontRegular"],
                FontSize = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#222222"),
                Margin = new Thickness(10)
            });

            // Event list
            listdata = new NRIApp.Helpers.HVScrollGridView();
            listdata.SetBinding(NRIApp.Helpers.HVScrollGridView.ItemsSourceProperty, "Eventslist");
            listdata.SetValue(NRIApp.Helpers.HVScrollGridView.ItemTemplateProperty, new DataTemplate(LoadDataTemplate));

            var busyIndicator = new ActivityIndicator
            {
                BackgroundColor = Color.White,
                HeightRequest = 25,
                WidthRequest = 25,
                Color = Color.Gray
            };
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");

            var loadMoreLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            loadMoreLayout.SetBinding(VisualElement.IsVisibleProperty, "Moreloading");
            var loadMoreTap = new TapGestureRecognizer();
            loadMoreTap.SetBinding(TapGestureRecognizer.CommandProperty, "Loadmoreeventscommand");
            loadMoreLayout.GestureRecognizers.Add(loadMoreTap);
            loadMoreLayout.Children.Add(new Image
            {
                Source = "downarrow.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 26,
                WidthRequest = 26
            });

            var loaderLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            loaderLayout.SetBinding(VisualElement.IsVisibleProperty, "Moreloadingloader");
            loaderLayout.Children.Add(new Image
            {
                Source = "Loader.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 26,
                WidthRequest = 26
            });

            var eventsLayout = new StackLayout
            {
                Padding = new Thickness(5, 10, 5, 20)
            };
            eventsLayout.Children.Add(headerLayout);
            eventsLayout.Children.Add(listdata);
            eventsLayout.Children.Add(busyIndicator);
            eventsLayout.Children.Add(loadMoreLayout);
            eventsLayout.Children.Add(loaderLayout);

            var scrollContent = new StackLayout();
            scrollContent.Children.Add(bannerLayout);
            scrollContent.Children.Add(eventsLayout);

            var scrollView = new ScrollView
            {
                Content = scrollContent
            };
            scrollView.SetBinding(VisualElement.IsVisibleProperty, "Eventlistavail");

            // Empty state
            var noListContent = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            noListContent.Children.Add(new Image
            {
                Source = "NoListing.png",
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(50, 0, 50, 20)
            });
            noListContent.Children.Add(new Label
            {
                Text = "Unfortunately!",
                FontSize = 26,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#683F4F"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            });
            noListContent.Children.Add(new Label
            {
                Text = "There is no upcoming event listed with us right now!!",
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                Margin = new Thickness(10, 0, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center
            });

            var noListLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#FDFCEC"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            noListLayout.SetBinding(VisualElement.IsVisibleProperty, "Nolist");
            noListLayout.Children.Add(noListContent);

            eventtag = new Label
            {
                IsVisible = false
            };
            eventtag.SetBinding(Label.TextProperty, "topeventstag");

            // Bottom bar with filter and top events
            var filterButton = new Button
            {
                Text = "Filter",
                FontSize = 18,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#EDEDED"),
                TextColor = Color.FromHex("#888888")
            };
            filterButton.SetBinding(Button.CommandProperty, "Clicktofilter");

            var filterLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 20)
            };
            filterLayout.Children.Add(filterButton);
            Grid.SetColumn(filterLayout, 0);
            Grid.SetRow(filterLayout, 0);

            var topEventsButton = new Button
            {
                Text = "Top Events",
                FontSize = 18,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#E30045"),
                TextColor = Color.White
            };
            topEventsButton.SetBinding(Button.CommandProperty, "ClickHotevent");

            var topEventsLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 20)
            };
            topEventsLayout.Children.Add(topEventsButton);
            Grid.SetColumn(topEventsLayout, 1);
            Grid.SetRow(topEventsLayout, 0);

            var buttonGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            buttonGrid.Children.Add(filterLayout);
            buttonGrid.Children.Add(topEventsLayout);

            var bottomBar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            AbsoluteLayout.SetLayoutBounds(bottomBar, new Rectangle(0, 1, 1, 60));
            AbsoluteLayout.SetLayoutFlags(bottomBar, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            bottomBar.Children.Add(buttonGrid);

            var bottomBarLayout = new AbsoluteLayout();
            bottomBarLayout.SetBinding(VisualElement.IsVisibleProperty, "Eventlist");
            bottomBarLayout.Children.Add(bottomBar);

            // Bottom bar with filter only
            var otherFilterButton = new Button
            {
                Text = "Filter",
                FontSize = 18,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#EDEDED"),
                TextColor = Color.FromHex("#888888")
            };
            otherFilterButton.SetBinding(Button.CommandProperty, "Clicktofilter");

            var otherFilterLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 20)
            };
            otherFilterLayout.Children.Add(otherFilterButton);

            var otherBottomBar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            AbsoluteLayout.SetLayoutBounds(otherBottomBar, new Rectangle(0, 1, 1, 50));
            AbsoluteLayout.SetLayoutFlags(otherBottomBar, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            otherBottomBar.Children.Add(otherFilterLayout);

            var otherBottomBarLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            otherBottomBarLayout.SetBinding(VisualElement.IsVisibleProperty, "Eventlistother");
            otherBottomBarLayout.Children.Add(otherBottomBar);

            var rootLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ECF2F4")
            };
            rootLayout.Children.Add(scrollView);
            rootLayout.Children.Add(noListLayout);
            rootLayout.Children.Add(eventtag);
            rootLayout.Children.Add(bottomBarLayout);
            rootLayout.Children.Add(otherBottomBarLayout);

            Content = rootLayout;
        }

        bool HasNavigationBar;
        bool HasBackButton;
        protected override void OnAppearing()
        {
            // An unset or non-bool value yields false.
            HasBackButton = GetValue(NavigationPage.HasBackButtonProperty) is bool && ((bool)GetValue(NavigationPage.HasBackButtonProperty));
            HasNavigationBar = GetValue(NavigationPage.HasNavigationBarProperty) is bool && ((bool)GetValue(NavigationPage.HasNavigationBarProperty));

            base.OnAppearing();
            if (BindingContext == null)
                BindingContext = new ListingViewModel();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Restores the value captured in OnAppearing.
            NavigationPage.SetHasBackButton(this, HasBackButton);

        }


        public void Visit()
        {
            Services.NaviServices.Instance.PushAsync(new Listing_Search(), "Listing Search");
        }
    }
}
