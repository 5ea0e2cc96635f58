/*
 * Builds a daycare listing page entirely in code, and every value and command on it comes from
 * bindings resolved by property name against the page's BindingContext. The header holds filter,
 * sort and saved-ads tap targets. Below it is a pull-to-refresh ListView with infinite scroll and
 * an item-tap behaviour. A loader, a no-results panel and a no-internet panel with a retry button
 * follow, all starting hidden. LoadDataTemplate draws each row from the small Row, Icon and Text
 * helpers.
 */
using System.Collections.Generic;
using System.Net.Http;
using NRIApp.DayCare.Features.List.ViewModels;
using NRIApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Acr.UserDialogs;

namespace NRIApp.DayCare.Features.List.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DaycareListing_Miles : ContentPage
    {
        /// <summary>
        /// Green badge next to "Filter"; its label shows the bound filterlistcount.
        /// </summary>
        private Frame filtercntframe;
        private Label filtrcnt;
        private ListView listdata;
        private ActivityIndicator listingloader;
        private StackLayout nolistblk;
        private StackLayout nointernet;

        public DaycareListing_Miles ()
		{
			// Creates every field below, so it must run before anything reads them.
			InitializeComponent ();
		}

        private void InitializeComponent()
        {
            var searchItem = new ToolbarItem { Icon = "search24.png" };
            searchItem.SetBinding(MenuItem.CommandProperty, "TapSearchPage");
            ToolbarItems.Add(searchItem);

            var root = new StackLayout { BackgroundColor = Color.FromHex("#ECF2F4") };

            // Header bar with filter, sort and saved ads
            var header = new StackLayout { BackgroundColor = Color.White, IsVisible = false };
            var bar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10)
            };

            var filterBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var filterTap = new TapGestureRecognizer();
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, "filtercommand");
            filterBlock.GestureRecognizers.Add(filterTap);
            var filterRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            filterRow.Children.Add(new Image
            {
                Source = "filterIcon.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            filterRow.Children.Add(new Label
            {
                Text = "Filter",
                Style = (Style)Application.Current.Resources["FontRegular"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                TextColor = Color.FromHex("#878787")
            });
            filtercntframe = new Frame
            {
                BackgroundColor = Color.FromHex("#45A455"),
                CornerRadius = 8,
                HasShadow = false,
                WidthRequest = 15,
                HeightRequest = 15,
                Padding = new Thickness(0),
                Margin = new Thickness(-4, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            filtrcnt = new Label
            {
                FontSize = 8,
                Style = (Style)Application.Current.Resources["FontRegular"],
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            filtrcnt.SetBinding(Label.TextProperty, "filterlistcount");
            filtercntframe.Content = filtrcnt;
            filterRow.Children.Add(filtercntframe);
            filterBlock.Children.Add(filterRow);
            bar.Children.Add(filterBlock);

            bar.Children.Add(new BoxView
            {
                WidthRequest = 1,
                HeightRequest = 30,
                BackgroundColor = Color.FromHex("#C2C2C2"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });

            var sortBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var sortTap = new TapGestureRecognizer();
            sortTap.SetBinding(TapGestureRecognizer.CommandProperty, "sortbycommand");
            sortBlock.GestureRecognizers.Add(sortTap);
            var sortRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            sortRow.Children.Add(new Image
            {
                Source = "SortBy.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            sortRow.Children.Add(new Label
            {
                Text = "Sort by",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                Style = (Style)Application.Current.Resources["FontRegular"],
                TextColor = Color.FromHex("#878787")
            });
            sortBlock.Children.Add(sortRow);
            bar.Children.Add(sortBlock);

            var savedSeparator = new BoxView
            {
                WidthRequest = 1,
                HeightRequest = 30,
                BackgroundColor = Color.FromHex("#C2C2C2"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            savedSeparator.SetBinding(VisualElement.IsVisibleProperty, "savedjobvisible");
            bar.Children.Add(savedSeparator);

            var savedBlock = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            savedBlock.SetBinding(VisualElement.IsVisibleProperty, "savedjobvisible");
            var savedTap = new TapGestureRecognizer();
            savedTap.SetBinding(TapGestureRecognizer.CommandProperty, "savedadcmd");
            savedBlock.GestureRecognizers.Add(savedTap);
            var savedRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            savedRow.Children.Add(new Image
            {
                Source = "FavoriteYellow.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            savedRow.Children.Add(new Label
            {
                Text = "Saved Ads",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                Style = (Style)Application.Current.Resources["FontRegular"],
                TextColor = Color.FromHex("#878787")
            });
            savedBlock.Children.Add(savedRow);
            bar.Children.Add(savedBlock);

            header.Children.Add(bar);
            root.Children.Add(header);

            // Listings
            listdata = new ListView
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            listdata.SetBinding(ListView.RefreshCommandProperty, "refreshcmd");
            listdata.SetBinding(ListView.IsRefreshingProperty, "isrefresh");
            listdata.SetBinding(ListView.ItemsSourceProperty, "listings");
            listdata.Behaviors.Add(new InfiniteScrollBehavior());
            var itemTap = new ListviewItemtap();
            itemTap.SetBinding(ListviewItemtap.CommandProperty, "CareDetailCommand");
            listdata.Behaviors.Add(itemTap);
            listdata.ItemTemplate = new DataTemplate(LoadDataTemplate);
            root.Children.Add(listdata);

            listingloader = new ActivityIndicator
            {
                BackgroundColor = Color.White,
                IsVisible = false,
                Color = Color.Gray
            };
            root.Children.Add(listingloader);

            // No listings message
            nolistblk = new StackLayout
            {
                IsVisible = false,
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
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#683F4F"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            });
            noListContent.Children.Add(new Label
            {
                Text = "No matching items found.",
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                Margin = new Thickness(10, 0, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center
            });
            nolistblk.Children.Add(noListContent);
            root.Children.Add(nolistblk);

            // No internet message
            nointernet = new StackLayout
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#FDFCEC"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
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
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#683F4F"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            });
            noInternetContent.Children.Add(new Label
            {
                Text = "There seems to be a problem with you Network Connection",
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                Margin = new Thickness(10, 0, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center
            });
            var retryButton = new Button
            {
                Text = "Retry",
                Font = Font.SystemFontOfSize(NamedSize.Large),
                BorderWidth = 1,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("#F89406")
            };
            retryButton.SetBinding(Button.CommandProperty, "Refreshcommand");
            noInternetContent.Children.Add(retryButton);
            nointernet.Children.Add(noInternetContent);
            root.Children.Add(nointernet);

            Content = root;
        }

        /// <summary>One provider's row, as DaycareListing.xaml draws it.</summary>
        private object LoadDataTemplate()
        {
            var agency = Text("AgencyName", "ContainerLabel3Visible", 16, "#00a0ff");
            agency.HorizontalOptions = LayoutOptions.FillAndExpand;
            var agencyTap = new TapGestureRecognizer();
            // The binding source is the ListView, so the command comes from the page's view model
            // rather than from the row item; "." then passes the whole row item as the parameter.
            agencyTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.NavigatetoDaycareDetails", source: listdata));
            agencyTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            agency.GestureRecognizers.Add(agencyTap);
            var remove = Icon("Closewithbg.png", "refreshSimilarJob", 22);
            remove.HorizontalOptions = LayoutOptions.End;
            remove.VerticalOptions = LayoutOptions.Start;
            var removeTap = new CareMasterListtapbehaviour();
            removeTap.SetBinding(CareMasterListtapbehaviour.CommandProperty, new Binding("BindingContext.removeitemFeaturedAd", source: listdata));
            // Removal passes only the row's Id, not the item.
            removeTap.SetBinding(CareMasterListtapbehaviour.CommandParameterProperty, "Id");
            remove.Behaviors.Add(removeTap);
            var mapIcon = Icon("Google-Maps-icon.png", "mapIconVisible", 24);
            mapIcon.VerticalOptions = LayoutOptions.Start;
            var title = Row(mapIcon, new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Children = { agency, remove } });

            var capacities = Row();
            string[] capacityIcons = { "CalenderIcon24.png", "TimeIcon24.png", "PriceIcon24.png", "CapacityIcon24.png" };
            // A separator goes before items 2 to 4, so four capacity items give three "|" labels;
            // icon and property suffixes share the same i.
            for (int i = 1; i <= 4; i++)
            {
                if (i > 1)
                    capacities.Children.Add(new Label { Text = "|", Style = (Style)Application.Current.Resources["FontRegular"], TextColor = Color.FromHex("#4d4d4d") });
                capacities.Children.Add(Icon(capacityIcons[i - 1], "CapacityLabelVisible" + i, 18));
                capacities.Children.Add(Text("CapacityLabel" + i, "CapacityLabelVisible" + i, 13, "#4d4d4d"));
            }

            // Offerings 1-4 and 6 carry the offering icon, 5 none, 7-10 the time icon; each ends in " | ".
            var offerings = Row();
            for (int i = 1; i <= 10; i++)
            {
                if (i != 5)
                    offerings.Children.Add(Icon(i < 7 ? "OfferingIcon24.png" : "TimeIcon24.png", "InnovationLabelVisible" + i, 18));
                var offering = Text("InnovationLabel" + i, "InnovationLabelVisible" + i, 13, "#4d4d4d");
                // This replaces the plain Text binding made inside Text() with one that appends "
                // | ", so "Meals" shows as "Meals | ".
                offering.SetBinding(Label.TextProperty, "InnovationLabel" + i, stringFormat: "{0} | ");
                offerings.Children.Add(offering);
            }

            var address = Row(Icon("MapPinIcon24.png", "ContainerLabel5Visible", 18), Text("ContainerLabel5", "ContainerLabel5Visible", 12, "#4d4d4d"));

            // Rows differ in height because hidden labels collapse, which HasUnevenRows on the
            // ListView allows.
            return new ViewCell
            {
                View = new Frame
                {
                    Padding = 0,
                    HasShadow = false,
                    Content = new StackLayout { Padding = 10, Children = { title, capacities, offerings, address } }
                }
            };
        }

        /// <summary>
        /// Horizontal row with a 5-unit top gap; called with no views it returns an empty row to be
        /// filled later.
        /// </summary>
        private static StackLayout Row(params View[] views)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(0, 5, 0, 0), HorizontalOptions = LayoutOptions.FillAndExpand };
            foreach (var view in views)
                row.Children.Add(view);
            return row;
        }

        private static Image Icon(string source, string visible, double size)
        {
            var icon = new Image { Source = source, HeightRequest = size, WidthRequest = size, VerticalOptions = LayoutOptions.CenterAndExpand };
            // Visibility follows the named property, so each icon hides together with its matching
            // label.
            icon.SetBinding(IsVisibleProperty, visible);
            return icon;
        }

        private static Label Text(string text, string visible, double size, string color)
        {
            // FontSize and TextColor are set locally, so they override any matching setters in the
            // FontRegular style.
            var label = new Label { FontSize = size, Style = (Style)Application.Current.Resources["FontRegular"], TextColor = Color.FromHex(color), VerticalOptions = LayoutOptions.CenterAndExpand };
            label.SetBinding(Label.TextProperty, text);
            label.SetBinding(IsVisibleProperty, visible);
            return label;
        }
    }
}
