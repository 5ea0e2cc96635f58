/*
 * Builds the listing page in code: a search toolbar item, active and dimmed filter/sort bars, the
 * bound list, a busy indicator, and panels for no results and no connection.
 */
using Acr.UserDialogs;
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Extended;
using NRIApp.Behaviors;

namespace NRIApp.LocalService.Features.Views.Listing
{
    public partial class LS_Listing : ContentPage
    {
        /// <summary>
        /// These start hidden; each shows when the view model's flag bound to its IsVisible says so.
        /// </summary>
        private ListView listdata;
        private StackLayout Nolistblk;
        private StackLayout nointernet;

        /// <summary>
        /// Visibility and commands come only from bindings, so the page stays inert until a
        /// BindingContext is set.
        /// </summary>
        private void InitializeComponent()
        {
            var greyText = Color.FromHex("#878787");
            var divider = Color.FromHex("#C2C2C2");
            var messageBackground = Color.FromHex("#FDFCEC");
            var headingText = Color.FromHex("#683F4F");

            var resources = new ResourceDictionary();
            resources.Add("Converter", new NRIApp.Helpers.ImageSourceConverter());
            Resources = resources;

            NavigationPage.SetHasNavigationBar(this, true);

            var searchItem = new ToolbarItem();
            searchItem.Icon = "search24.png";
            searchItem.Priority = 1;
            searchItem.SetBinding(MenuItem.CommandProperty, "Clicklistingsearch");
            ToolbarItems.Add(searchItem);

            var mainLayout = new StackLayout { BackgroundColor = Color.FromHex("#ECF2F4") };

            var headerBlock = new StackLayout { BackgroundColor = Color.White };

            // Filter / sort bar shown when filters are available
            var activeBar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = 10
            };
            activeBar.SetBinding(VisualElement.IsVisibleProperty, "Filterblkavail");

            var filterBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var filterTap = new TapGestureRecognizer();
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, "Filtercommand");
            filterBlock.GestureRecognizers.Add(filterTap);

            var filterInner = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            filterInner.Children.Add(new Image
            {
                Source = "filterIcon.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            filterInner.Children.Add(new Label
            {
                Text = "Filter",
                Style = (Style)Application.Current.Resources["FontRegular"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                TextColor = greyText
            });
            filterInner.Children[1].SetBinding(Label.TextProperty, "Filtercount");
            filterBlock.Children.Add(filterInner);
            activeBar.Children.Add(filterBlock);

            activeBar.Children.Add(new BoxView
            {
                WidthRequest = 1,
                HeightRequest = 30,
                BackgroundColor = divider,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });

            var sortBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var sortTap = new TapGestureRecognizer();
            sortTap.SetBinding(TapGestureRecognizer.CommandProperty, "Sortcommand");
            sortBlock.GestureRecognizers.Add(sortTap);

            var sortInner = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            sortInner.Children.Add(new Image
            {
                Source = "SortBy.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            sortInner.Children.Add(new Label
            {
                Text = "Sort by",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                Style = (Style)Application.Current.Resources["FontRegular"],
                TextColor = greyText
            });
            sortBlock.Children.Add(sortInner);
            activeBar.Children.Add(sortBlock);
            headerBlock.Children.Add(activeBar);

            // Dimmed filter / sort bar shown when no filters are available
            var inactiveBlock = new StackLayout { BackgroundColor = Color.White };
            inactiveBlock.SetBinding(VisualElement.IsVisibleProperty, "NoFilterblk");

            var inactiveBar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = 10
            };

            var inactiveFilter = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            inactiveFilter.Children.Add(new Image
            {
                Source = "filterIcon.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 0.5
            });
            inactiveFilter.Children.Add(new Label
            {
                Text = "Filter",
                Style = (Style)Application.Current.Resources["FontRegular"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 0.5,
                FontSize = 12,
                TextColor = greyText
            });
            inactiveBar.Children.Add(inactiveFilter);

            inactiveBar.Children.Add(new BoxView
            {
                WidthRequest = 1,
                HeightRequest = 30,
                BackgroundColor = divider,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });

            var inactiveSort = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            inactiveSort.Children.Add(new Image
            {
                Source = "SortBy.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 0.5
            });
            inactiveSort.Children.Add(new Label
            {
                Text = "Sort by",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                Opacity = 0.5,
                Style = (Style)Application.Current.Resources["FontRegular"],
                TextColor = greyText
            });
            inactiveBar.Children.Add(inactiveSort);
            inactiveBlock.Children.Add(inactiveBar);
            headerBlock.Children.Add(inactiveBlock);
            mainLayout.Children.Add(headerBlock);

            // Listing
            listdata = new ListView
            {
                HasUnevenRows = true,
                IsVisible = false
            };
            listdata.SetBinding(ListView.ItemsSourceProperty, "Primarytaglisting");
            listdata.SetBinding(VisualElement.IsVisibleProperty, "Listingavail");
            var itemTap = new ListviewItemtap();
            itemTap.SetBinding(ListviewItemtap.CommandProperty, "GetDetailPage");
            listdata.Behaviors.Add(itemTap);
            listdata.Behaviors.Add(new InfiniteScrollBehavior());
            listdata.ItemTemplate = new DataTemplate(CreateListingCell);
            mainLayout.Children.Add(listdata);

            var busyIndicator = new ActivityIndicator
            {
                BackgroundColor = Color.White,
                Color = Color.Gray
            };
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            mainLayout.Children.Add(busyIndicator);

            // No listing found
            Nolistblk = new StackLayout
            {
                BackgroundColor = messageBackground,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false
            };
            Nolistblk.SetBinding(VisualElement.IsVisibleProperty, "Nolisting");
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
                Text = "Sorry!",
                FontSize = 26,
                Style = (Style)Application.Current.Resources["FontRegular"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = headingText,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            });
            noListContent.Children.Add(new Label
            {
                Text = "No matching items found.",
                Style = (Style)Application.Current.Resources["FontRegular"],
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                Margin = new Thickness(10, 0, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center
            });
            Nolistblk.Children.Add(noListContent);
            mainLayout.Children.Add(Nolistblk);

            // No internet
            nointernet = new StackLayout
            {
                BackgroundColor = messageBackground,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false
            };
            nointernet.SetBinding(VisualElement.IsVisibleProperty, "Nointernet");
            var noInternetContent = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            noInternetContent.Children.Add(new Image
            {
                Source = "NoInternetBg.png",
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(50, 0, 50, 20)
            });
            noInternetContent.Children.Add(new Label
            {
                Text = "Whoops!",
                FontSize = 26,
                Style = (Style)Application.Current.Resources["FontRegular"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = headingText,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            });
            noInternetContent.Children.Add(new Label
            {
                Text = "There seems to be a problem with you Network Connection",
                Style = (Style)Application.Current.Resources["FontRegular"],
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                Margin = new Thickness(10, 0, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center
            });
            var retryButton = new Button
            {
                Text = "Retry",
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Button)),
                BorderWidth = 1,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("#F89406")
            };
            retryButton.SetBinding(Button.CommandProperty, "Retrylisting");
            noInternetContent.Children.Add(retryButton);
            nointernet.Children.Add(noInternetContent);
            mainLayout.Children.Add(nointernet);

            Content = mainLayout;
        }
    }
}
