/*
 * Builds the card view used for each event in the Listing page's list and looks up shared
 * resources by key. LoadDataTemplate assembles the card top-down: a banner with a dark overlay and
 * two floating badges, then title, address, date and streaming rows, then a footer grid with the
 * date, the ticket range and the action buttons. All of it is wrapped in a framed, tappable card.
 * Text, images and visibility all come from bindings on each item's binding context, while the buy
 * and tap commands are resolved through listdata. Styles and the image converter come from
 * GetResource, which tries the page's resources before the application's.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Helpers;
namespace NRIApp.Events.Features.Listing.Views
{
    public partial class Listing : ContentPage
    {
        /// <summary>
        /// Each call builds a new, unshared tree of views and returns it as a ContentView typed as
        /// object, so no control instance is reused between cards. The tree has three stacked
        /// parts: headerLayout (banner plus details), footerLayout (grid), both inside cardFrame.
        /// </summary>
        private object LoadDataTemplate()
        {

            // Banner area
            var banner = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 140
            };
            // The converter is fetched by the key "Converter"; if neither resource dictionary has
            // it, GetResource returns null, the cast of null succeeds, and imageurl is bound with
            // no converter at all.
            banner.SetBinding(Image.SourceProperty, new Binding("imageurl", converter: (IValueConverter)GetResource("Converter")));
            // The banner is stretched to the RelativeLayout's full width while its height stays
            // fixed at 140, and AspectFill crops the image to fill that box.
            RelativeLayout.SetWidthConstraint(banner, Constraint.RelativeToParent(parent => parent.Width));

            // A half-transparent black box of the same 140 height sits over the banner, dimming
            // the image so the white badge text on top stays readable. It gets no X or Y
            // constraint, so it sits at the layout's origin like the banner.
            var overlay = new BoxView
            {
                HeightRequest = 140,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Black,
                Opacity = 0.5
            };
            RelativeLayout.SetWidthConstraint(overlay, Constraint.RelativeToParent(parent => parent.Width));

            // Horizontal row holding a 16x16 play icon and the fixed "Live Streaming" text; it
            // becomes the content of the red badge frame below.
            var liveStreamRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            liveStreamRow.Children.Add(new Image
            {
                Source = "PlayIcon.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 16,
                WidthRequest = 16
            });
            liveStreamRow.Children.Add(new Label
            {
                Text = "Live Streaming",
                FontSize = 14,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            });

            var liveStreamBadge = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            // Only this inner stack is hidden when islivestreamavail is false; liveStreamHolder
            // itself stays in the layout with its padding.
            liveStreamBadge.SetBinding(VisualElement.IsVisibleProperty, "islivestreamavail");
            liveStreamBadge.Children.Add(new Frame
            {
                BackgroundColor = Color.FromHex("#E30045"),
                CornerRadius = 2,
                Padding = new Thickness(5, 3, 5, 3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Content = liveStreamRow
            });

            var liveStreamHolder = new StackLayout
            {
                Padding = new Thickness(10),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // The banner has no X constraint, so view.X is 0 and the holder starts 5 in from the
            // left. With its padding of 10, the badge's left edge lands about 15 from the card
            // edge, and Y 5 plus padding places its top about 15 down.
            RelativeLayout.SetXConstraint(liveStreamHolder, Constraint.RelativeToView(banner, (parent, view) => view.X + 5));
            RelativeLayout.SetYConstraint(liveStreamHolder, Constraint.RelativeToParent(parent => 5));
            liveStreamHolder.Children.Add(liveStreamBadge);

            var categoryLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            categoryLabel.SetBinding(Label.TextProperty, "category");

            var categoryContent = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            categoryContent.Children.Add(categoryLabel);

            var categoryBadgeRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            categoryBadgeRow.Children.Add(new Frame
            {
                BackgroundColor = Color.FromHex("#16A689"),
                CornerRadius = 2,
                Padding = new Thickness(5, 3, 5, 3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Content = categoryContent
            });

            var categoryRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End
            };
            // The extra horizontal row keeps the category badge sized to its text instead of
            // stretching across the banner.
            categoryRow.Children.Add(categoryBadgeRow);

            var categoryHolder = new StackLayout
            {
                Padding = new Thickness(10),
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            RelativeLayout.SetXConstraint(categoryHolder, Constraint.RelativeToView(banner, (parent, view) => view.X + 5));
            // With Y fixed at 90 and a padding of 10, the badge content begins at about 100 inside
            // the 140-high banner, leaving roughly 40 units for the badge above the banner's
            // bottom edge.
            RelativeLayout.SetYConstraint(categoryHolder, Constraint.RelativeToParent(parent => 90));
            // Unlike the live-stream badge, the whole holder is hidden here when categoryavail is
            // false.
            categoryHolder.SetBinding(VisualElement.IsVisibleProperty, "categoryavail");
            categoryHolder.Children.Add(categoryRow);

            // Children are drawn in the order added, so the banner is at the back, the overlay
            // dims it, and both badge holders render on top. The ICollection<View> cast allows a
            // plain Add; each child's position comes from the constraints already attached to it
            // above.
            var bannerLayout = new RelativeLayout();
            ((ICollection<View>)bannerLayout.Children).Add(banner);
            ((ICollection<View>)bannerLayout.Children).Add(overlay);
            ((ICollection<View>)bannerLayout.Children).Add(liveStreamHolder);
            ((ICollection<View>)bannerLayout.Children).Add(categoryHolder);

            // Title, address, date and streaming info
            var titleLabel = new Label
            {
                Style = (Style)GetResource("FontRegular"),
                FontSize = 16,
                TextColor = Color.FromHex("#202020"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            // The title has no line limit set, so long titles wrap and make the card taller.
            titleLabel.SetBinding(Label.TextProperty, "title");

            var addressRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Each info row pairs a 16x16 icon with a grey 13-point label bound to one item
            // property; the date row below follows the same pattern.
            addressRow.Children.Add(new Image
            {
                Source = "placeholder.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 16,
                WidthRequest = 16
            });
            var addressLabel = new Label
            {
                Style = (Style)GetResource("FontRegular"),
                FontSize = 13,
                TextColor = Color.FromHex("#888888"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            addressLabel.SetBinding(Label.TextProperty, "fulladdress");
            addressRow.Children.Add(addressLabel);

            var dateRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            dateRow.Children.Add(new Image
            {
                Source = "clock.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 16,
                WidthRequest = 16
            });
            var dateLabel = new Label
            {
                Style = (Style)GetResource("FontRegular"),
                FontSize = 13,
                TextColor = Color.FromHex("#888888"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            dateLabel.SetBinding(Label.TextProperty, "formateddate");
            dateRow.Children.Add(dateLabel);

            // The bottom margin of 5 leaves a gap between the streaming row and the separator.
            var streamingRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5)
            };
            var streamingImage = new Image
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 20,
                WidthRequest = 20
            };
            // Unlike the banner, this image binds streamingimg directly with no converter, so the
            // bound value must already be usable as an image source.
            streamingImage.SetBinding(Image.SourceProperty, "streamingimg");
            streamingRow.Children.Add(streamingImage);

            var streamingTextRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var streamingLabel = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#212121"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            streamingLabel.SetBinding(Label.TextProperty, "streaming");
            streamingTextRow.Children.Add(streamingLabel);
            streamingRow.Children.Add(streamingTextRow);

            // Rows stack in this order: title, address, date, streaming, with 10 of side padding
            // and 5 on top.
            var detailsLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 5, 10, 0)
            };
            detailsLayout.Children.Add(titleLabel);
            detailsLayout.Children.Add(addressRow);
            detailsLayout.Children.Add(dateRow);
            detailsLayout.Children.Add(streamingRow);

            // A 1-unit-high stack whose only visible part is its background colour acts as a thin
            // divider line, pushed 10 below the details by its top margin.
            var separator = new StackLayout
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#EAEAEA"),
                Padding = new Thickness(0),
                Margin = new Thickness(0, 10, 0, 0)
            };

            // The light grey header background fills everything above the divider, while the
            // footer below uses a white background.
            var headerLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#F8F8F8"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerLayout.Children.Add(bannerLayout);
            headerLayout.Children.Add(detailsLayout);
            headerLayout.Children.Add(separator);

            // Date, ticket range and action buttons
            var footerGrid = new Grid { RowSpacing = 0 };
            // Seven equal star columns divide the width. Date takes column 0 (1/7), tickets
            // columns 1–3 (3/7) and buttons columns 4–6 (3/7). For example, a 350-unit grid gives
            // each column 50, so 50, 150 and 150.
            for (int column = 0; column < 7; column++)
                footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // One auto-height row, so the footer is as tall as its tallest cell, normally the
            // button stack.
            footerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var eventDateLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(eventDateLayout, 0);
            Grid.SetRow(eventDateLayout, 0);
            var monthLabel = new Label
            {
                Style = (Style)GetResource("FontRegular"),
                FontSize = 22,
                TextColor = Color.FromHex("#DD2948"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 0)
            };
            monthLabel.SetBinding(Label.TextProperty, "eventmnth");
            eventDateLayout.Children.Add(monthLabel);
            // The negative top margin of -10 pulls the day label up close under the 22-point month
            // text, so the two read as one date block.
            var dayLabel = new Label
            {
                Style = (Style)GetResource("FontRegular"),
                FontSize = 14,
                TextColor = Color.FromHex("#626262"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, -10, 0, 0)
            };
            dayLabel.SetBinding(Label.TextProperty, "eventday");
            eventDateLayout.Children.Add(dayLabel);
            footerGrid.Children.Add(eventDateLayout);

            var ticketLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The whole ticket block, caption and price together, is shown or hidden by the item's
            // soldtype value.
            ticketLayout.SetBinding(VisualElement.IsVisibleProperty, "soldtype");
            Grid.SetColumn(ticketLayout, 1);
            Grid.SetRow(ticketLayout, 0);
            Grid.SetColumnSpan(ticketLayout, 3);
            ticketLayout.Children.Add(new Label
            {
                Text = "Ticket range:",
                FontSize = 12,
                Style = (Style)GetResource("FontRegular"),
                TextColor = Color.FromHex("#9D9D9D"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0)
            });
            var ticketCostLabel = new Label
            {
                Style = (Style)GetResource("FontRegular"),
                FontSize = 16,
                TextColor = Color.FromHex("#2BBAA8"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, -5, 0, 0)
            };
            // The -5 top margin tucks the price up under the "Ticket range:" caption.
            ticketCostLabel.SetBinding(Label.TextProperty, "ticketcost");
            ticketLayout.Children.Add(ticketCostLabel);
            footerGrid.Children.Add(ticketLayout);

            var buttonLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(buttonLayout, 4);
            Grid.SetRow(buttonLayout, 0);
            Grid.SetColumnSpan(buttonLayout, 3);

            var buyButton = new Button
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BorderColor = Color.FromHex("#E30045"),
                BorderWidth = 1,
                BackgroundColor = Color.FromHex("#FFFFFF"),
                TextColor = Color.FromHex("#E30045")
            };
            buyButton.SetBinding(Button.TextProperty, "btntext");
            // Buy and sold-out buttons share one stack with independent visibility bindings
            // (Isbuyavail and issold). If both are true they stack vertically; if both are false
            // the button columns are left empty.
            buyButton.SetBinding(VisualElement.IsVisibleProperty, "Isbuyavail");
            // The command comes from the page's view model through listdata, and the parameter "."
            // passes the card's own event item. This is the same command the card tap uses.
            buyButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.Getdetailpage", source: listdata));
            buyButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            buttonLayout.Children.Add(buyButton);

            // The sold-out button has fixed text and no command binding, so tapping it does
            // nothing of its own.
            var soldOutButton = new Button
            {
                Text = "Sold out",
                FontSize = 14,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BorderColor = Color.FromHex("#EDEDED"),
                BorderWidth = 1,
                BackgroundColor = Color.FromHex("#EDEDED"),
                TextColor = Color.FromHex("#7B7A7A")
            };
            soldOutButton.SetBinding(VisualElement.IsVisibleProperty, "issold");
            buttonLayout.Children.Add(soldOutButton);
            footerGrid.Children.Add(buttonLayout);

            var footerLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 5, 10, 10)
            };
            // Side padding of 10 lines the footer grid up with the details section above it.
            footerLayout.Children.Add(footerGrid);

            // Card
            var cardLayout = new StackLayout
            {
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cardLayout.Children.Add(headerLayout);
            cardLayout.Children.Add(footerLayout);

            // Zero padding lets the header background and banner reach the frame's rounded edges.
            var cardFrame = new Frame
            {
                CornerRadius = 4,
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                Content = cardLayout
            };

            // Gives the whole card the same command and parameter as the buy button, so the item
            // is passed to Getdetailpage either way.
            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Getdetailpage", source: listdata));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var itemLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 10)
            };
            // The gesture is attached to the outer stack that wraps the frame, so a tap anywhere
            // on the card triggers it. The bottom margin of 10 spaces consecutive cards apart.
            itemLayout.GestureRecognizers.Add(tapGesture);
            itemLayout.Children.Add(cardFrame);

            // Returning a ContentView gives each item a single root view holding the card.
            return new ContentView { Content = itemLayout };
        }

        /// <summary>
        /// Returns the resource stored under key, or null when neither dictionary holds it. Callers
        /// cast the result directly, so a key holding a value of the wrong type fails with an
        /// InvalidCastException at the call site.
        /// </summary>
        private object GetResource(string key)
        {
            // The page's own dictionary is checked first, so a key defined there overrides the
            // same key at application level.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The null-conditional guard covers the case where no Application instance exists,
            // such as code running outside a started app.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // A null here becomes a null Style or converter after the cast, so the control falls
            // back to its default look or unconverted binding instead of throwing.
            return null;
        }
    }
}
