/*
 * Builds in code the card shown for each row of the event's ticket list, and looks up named text
 * styles for its labels. CreateTicketTemplate nests labels, a tappable dropdown frame and a
 * closing-text label inside stacked layouts within a white rounded Frame. Each label binds by
 * property name to the row's data object. FindStyle searches the page's resources first, then the
 * application's, so a page-level style with the same key wins. The dropdown's tap passes the row
 * object to a command on the list's own binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using NRIApp.Model;

namespace NRIApp.Events.Features.Detail.Views
{
    public partial class Detail : ContentPage
    {
        // Item template of the ticket list: one card per ticket type.
        private View CreateTicketTemplate()
        {
            // Card header. Its text comes from the row's "title" property; the separator below
            // divides it from the price and select row.
            var titleLabel = new Label
            {
                FontSize = 12,
                Style = FindStyle("FontRegular"),
                TextColor = Color.FromHex("#212121"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            // Bindings use string paths resolved at runtime, so a misspelled or renamed property
            // leaves the label empty instead of failing to compile.
            titleLabel.SetBinding(Label.TextProperty, "title");

            var titleLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 5, 10, 5)
            };
            titleLayout.Children.Add(titleLabel);

            var separator = new BoxView
            {
                BackgroundColor = Color.FromHex("#E7EAEC"),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };

            // The -2 top margin nudges the price up to line up with the smaller labels beside it.
            var priceLabel = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#08A182"),
                Style = FindStyle("FontBold"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, -2, 0, 0)
            };
            priceLabel.SetBinding(Label.TextProperty, "originalpricetxt");

            var serviceChargeLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#212121"),
                Style = FindStyle("FontRegular"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            serviceChargeLabel.SetBinding(Label.TextProperty, "servicechargetxt");

            // Fixed caption placed after the bound service charge, so the row reads as price,
            // charge amount, then "Service fee".
            var serviceFeeLabel = new Label
            {
                Text = "Service fee",
                FontSize = 12,
                TextColor = Color.FromHex("#878787"),
                Style = FindStyle("FontRegular"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };

            var priceLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            priceLayout.Children.Add(priceLabel);
            priceLayout.Children.Add(serviceChargeLabel);
            priceLayout.Children.Add(serviceFeeLabel);

            var availabilityLabel = new Label
            {
                FontSize = 12,
                Style = FindStyle("FontRegular"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, -2, 0, 0)
            };
            // Text, visibility and colour all come from the row, so the data object decides
            // whether availability shows and how it is highlighted.
            availabilityLabel.SetBinding(Label.TextProperty, "ticketavailtxt");
            availabilityLabel.SetBinding(VisualElement.IsVisibleProperty, "isticketavail");
            availabilityLabel.SetBinding(Label.TextColorProperty, "ticketavailtxtclr");

            var infoLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            infoLayout.Children.Add(priceLayout);
            infoLayout.Children.Add(availabilityLabel);

            var selectLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#212121"),
                Style = FindStyle("FontRegular"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            selectLabel.SetBinding(Label.TextProperty, "rowwiseselecttickets");

            // Decorative arrow that marks the frame as a dropdown; the name is resolved as a
            // platform image resource.
            var arrowImage = new Image
            {
                Source = "downarrowGrey.png",
                HeightRequest = 14,
                WidthRequest = 14,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };

            var selectLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10)
            };
            selectLayout.Children.Add(selectLabel);
            selectLayout.Children.Add(arrowImage);

            var selectTap = new TapGestureRecognizer();
            // The row's BindingContext is the ticket item, so the command is taken from the list's
            // BindingContext through eventticketlist. Without that source, the path would be
            // looked up on the ticket item instead.
            selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selecttoshowpopup", source: eventticketlist));
            // "." passes the whole ticket item as the parameter, so the command knows which row
            // was tapped.
            selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var selectFrame = new Frame
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.White,
                CornerRadius = 4,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Content = selectLayout
            };
            selectFrame.SetBinding(VisualElement.IsVisibleProperty, "isdropdownavail");
            // The recognizer sits on the frame, so its padding is part of the tap area. When
            // isdropdownavail is false the frame is hidden and cannot be tapped.
            selectFrame.GestureRecognizers.Add(selectTap);

            var closeLabel = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#878787"),
                Style = FindStyle("FontRegular"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, -2, 0, 0)
            };
            closeLabel.SetBinding(Label.TextProperty, "ticketclosetxt");
            // The select frame and this label share one row, each with its own visibility flag, so
            // the data controls whether the dropdown, the closing text or both appear.
            closeLabel.SetBinding(VisualElement.IsVisibleProperty, "isticketcloseavail");

            // Children go left to right: price and availability info, the dropdown, then the
            // closing text.
            var detailLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 3, 10, 8)
            };
            detailLayout.Children.Add(infoLayout);
            detailLayout.Children.Add(selectFrame);
            detailLayout.Children.Add(closeLabel);

            var bodyLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            bodyLayout.Children.Add(separator);
            bodyLayout.Children.Add(detailLayout);

            var cardLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cardLayout.Children.Add(titleLayout);
            cardLayout.Children.Add(bodyLayout);

            // The -3 top margin pulls each card slightly toward the one above, tightening the gap
            // between rows.
            var cardFrame = new Frame
            {
                BackgroundColor = Color.White,
                CornerRadius = 4,
                Padding = new Thickness(0),
                Margin = new Thickness(5, -3, 5, 5),
                Content = cardLayout
            };

            // The frame is wrapped in a ContentView so the template hands back a single root view.
            return new ContentView
            {
                Content = cardFrame
            };
        }

        /// <summary>
        /// Returns the Style stored under key, or null when no dictionary holds it.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            // If the page has the key but the value isn't a Style, "as" yields null and the search
            // stops without checking the application's resources.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // A null Style leaves the label with its default font, so a missing key changes its
            // look but does not throw.
            return null;
        }
    }
}
