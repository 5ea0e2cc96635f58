/*
 * Builds the rental listing page entirely in code: a header with filter and sort buttons, a count
 * label, an infinitely scrolling list, a busy indicator, and two full-height fallback panels for
 * no results and no connection. Every command and visibility flag is wired by binding path, so
 * each piece reacts only if the BindingContext exposes a matching property such as filtercommand,
 * DetailCommand, IsBusy, Nolisting or nointernet. Key controls are registered by name and also
 * kept in fields. Children are added to one vertical StackLayout, and that order is their
 * top-to-bottom order on screen.
 */
namespace NRIApp.Rentals.Features.List.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Extended;
    using Xamarin.Forms.Internals;


    public partial class RentalList : ContentPage {

        /// <summary>
        /// Builds the page in code; named controls and bindings resolve against BindingContext.
        /// Each row of Rental is the card that RentalList.xaml holds.
        /// </summary>
        private void InitializeLayout() {
            // The scope is attached to the page before any RegisterName call, so the four names
            // registered below can be found by name from the page.
            NameScope names = new NameScope();
            NameScope.SetNameScope(this, names);

            // The "Converter" entry lives in page resources so elements on this page, such as row
            // content from the item template, can look it up by key; nothing in this method reads
            // it directly.
            ResourceDictionary resources = new ResourceDictionary();
            this.Resources = resources;
            resources.Add("Converter", new global::NRIApp.Helpers.ImageSourceConverter());

            // The search toolbar item's command comes from the binding path TapSearchPage on the
            // page's BindingContext.
            ToolbarItem searchItem = new ToolbarItem { Icon = "search24.png" };
            searchItem.SetBinding(MenuItem.CommandProperty, "TapSearchPage");
            this.ToolbarItems.Add(searchItem);

            // The indexer lookup expects FontRegular to exist in application resources before this
            // page is built; every label that sets Style = fontRegular shares this one instance.
            Style fontRegular = (Style)Application.Current.Resources["FontRegular"];

            StackLayout content = new StackLayout {
                BackgroundColor = Color.FromHex("#ECF2F4")
            };

            StackLayout header = new StackLayout {
                BackgroundColor = Color.White
            };

            // The row holds filter button, divider and sort button left to right; both buttons use
            // FillAndExpand, so they split the remaining width around the 1-unit divider.
            StackLayout headerRow = new StackLayout {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10)
            };

            StackLayout filterButton = new StackLayout {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The recognizer sits on the outer StackLayout, so a tap anywhere in the filter half
            // fires filtercommand, not only a tap on the icon or text.
            TapGestureRecognizer filterTap = new TapGestureRecognizer();
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, "filtercommand");
            filterButton.GestureRecognizers.Add(filterTap);
            StackLayout filterContent = new StackLayout {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            filterContent.Children.Add(new Image {
                Source = "filterIcon.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            // FontSize and TextColor are set locally, and local values take precedence over any
            // matching setters in the FontRegular style.
            filterContent.Children.Add(new Label {
                Text = "Filter",
                Style = fontRegular,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                TextColor = Color.FromHex("#878787")
            });
            filterButton.Children.Add(filterContent);
            headerRow.Children.Add(filterButton);

            // Divider between the two halves, 1 wide and 30 high, centred vertically within the
            // padded row.
            headerRow.Children.Add(new BoxView {
                WidthRequest = 1,
                HeightRequest = 30,
                BackgroundColor = Color.FromHex("#C2C2C2"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });

            StackLayout sortButton = new StackLayout {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Mirrors the filter half, but the tap invokes sortbycommand.
            TapGestureRecognizer sortTap = new TapGestureRecognizer();
            sortTap.SetBinding(TapGestureRecognizer.CommandProperty, "sortbycommand");
            sortButton.GestureRecognizers.Add(sortTap);
            StackLayout sortContent = new StackLayout {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            sortContent.Children.Add(new Image {
                Source = "SortBy.png",
                HeightRequest = 18,
                WidthRequest = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            });
            sortContent.Children.Add(new Label {
                Text = "Sort by",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                Style = fontRegular,
                TextColor = Color.FromHex("#878787")
            });
            sortButton.Children.Add(sortContent);
            headerRow.Children.Add(sortButton);

            header.Children.Add(headerRow);
            content.Children.Add(header);

            StackLayout countRow = new StackLayout();
            // The field, its registered name and its binding path all use Availablelistcount, so
            // the label text follows the view model's property of that name.
            this.Availablelistcount = new Label {
                HorizontalOptions = LayoutOptions.Center
            };
            this.Availablelistcount.SetBinding(Label.TextProperty, "Availablelistcount");
            ((INameScope)names).RegisterName("Availablelistcount", this.Availablelistcount);
            countRow.Children.Add(this.Availablelistcount);
            content.Children.Add(countRow);

            // HasUnevenRows lets each row take the height of its template content instead of one
            // fixed row height.
            this.Rental = new ListView {
                HasUnevenRows = true
            };
            ((INameScope)names).RegisterName("Rental", this.Rental);
            // The list, the no-listing panel and the no-internet panel have independent visibility
            // bindings (lcflistview, Nolisting, nointernet); since they share one stack, any that
            // are true at once all show, one below the other.
            this.Rental.SetBinding(VisualElement.IsVisibleProperty, "lcflistview");
            // Adds infinite scrolling from Xamarin.Forms.Extended; no loading command or source is
            // set on it here.
            this.Rental.Behaviors.Add(new InfiniteScrollBehavior());
            // A tapped row is routed through this helper behavior to whatever DetailCommand
            // resolves to.
            global::NRIApp.Helpers.ListviewItemtap itemTap = new global::NRIApp.Helpers.ListviewItemtap();
            itemTap.SetBinding(global::NRIApp.Helpers.ListviewItemtap.CommandProperty, "DetailCommand");
            this.Rental.Behaviors.Add(itemTap);
            // The template is lazy: the list calls LoadTemplate each time it needs a row's
            // content, and that delegate is the loader's LoadDataTemplate.
            DataTemplate itemTemplate = new DataTemplate();
            ItemTemplateLoader itemTemplateLoader = new ItemTemplateLoader();
            // parentValues lists the chain from the template up to the page (template, list,
            // content stack, page), and root is the page itself.
            itemTemplateLoader.parentValues = new object[] {
                itemTemplate,
                this.Rental,
                content,
                this};
            itemTemplateLoader.root = this;
            ((IDataTemplate)itemTemplate).LoadTemplate = itemTemplateLoader.LoadDataTemplate;
            // The template is assigned only after its LoadTemplate delegate is set.
            this.Rental.ItemTemplate = itemTemplate;
            content.Children.Add(this.Rental);

            // Added after the list, so while loading the spinner shows beneath the list.
            this.listingloader = new ActivityIndicator {
                BackgroundColor = Color.White,
                Color = Color.Gray
            };
            ((INameScope)names).RegisterName("listingloader", this.listingloader);
            // Binding IsVisible as well as IsRunning to IsBusy means an idle indicator is hidden
            // rather than left in the layout as a stopped spinner.
            this.listingloader.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            this.listingloader.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            content.Children.Add(this.listingloader);

            // FillAndExpand lets this panel take the spare height below the other children when
            // Nolisting is true.
            this.stacknoblk = new StackLayout {
                BackgroundColor = Color.FromHex("#FDFCEC"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            ((INameScope)names).RegisterName("stacknoblk", this.stacknoblk);
            this.stacknoblk.SetBinding(VisualElement.IsVisibleProperty, "Nolisting");
            StackLayout noListingContent = new StackLayout {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // The side margins of 50 narrow the illustration, and AspectFill then fills that
            // narrower box.
            noListingContent.Children.Add(new Image {
                Source = "NoListing.png",
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(50, 0, 50, 20)
            });
            noListingContent.Children.Add(new Label {
                Text = "Sorry!",
                FontSize = 26,
                Style = fontRegular,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#683F4F"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            });
            noListingContent.Children.Add(new Label {
                Text = "No data found with current filters, try searching nearby locations.",
                Style = fontRegular,
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                Margin = new Thickness(10, 0, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center
            });
            this.stacknoblk.Children.Add(noListingContent);
            content.Children.Add(this.stacknoblk);

            // This panel is neither registered by name nor stored in a field, so its only link to
            // the view model is the nointernet binding.
            StackLayout noInternet = new StackLayout {
                BackgroundColor = Color.FromHex("#FDFCEC"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            noInternet.SetBinding(VisualElement.IsVisibleProperty, "nointernet");
            StackLayout noInternetContent = new StackLayout {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            noInternetContent.Children.Add(new Image {
                Source = "NoInternetBg.png",
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(50, 0, 50, 20)
            });
            noInternetContent.Children.Add(new Label {
                Text = "Whoops!",
                FontSize = 26,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#683F4F"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0)
            });
            noInternetContent.Children.Add(new Label {
                Text = "There seems to be a problem with you Network Connection",
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                Margin = new Thickness(10, 0, 10, 10),
                HorizontalTextAlignment = TextAlignment.Center
            });
            // The "Large" string goes through FontTypeConverter to become the button's named font
            // size.
            Button retryButton = new Button {
                Text = "Retry",
                Font = (Font)new FontTypeConverter().ConvertFromInvariantString("Large"),
                BorderWidth = 1,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("#F89406")
            };
            // Retry runs Retrycmd from the BindingContext; this method does not hide the panel
            // itself, which follows nointernet.
            retryButton.SetBinding(Button.CommandProperty, "Retrycmd");
            noInternetContent.Children.Add(retryButton);
            noInternet.Children.Add(noInternetContent);
            content.Children.Add(noInternet);

            // The page content is assigned once, after the whole tree has been built.
            this.Content = content;
        }
    }
}
