/*
 * Builds the row template for a list of card expiry years and resolves named styles for it. Each
 * row shows an image bound to the item's "checkimage" and a label bound to its "years", followed
 * by a thin divider. Tapping a row runs the "selectexpiryyear" command from the ExpiryYear
 * element's binding context and passes the tapped item. FindStyle looks in page resources first,
 * then application resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using NRIApp.Helpers;

namespace NRIApp.LocalService.Features.Views.Posting
{
    public partial class LS_Payment : ContentPage
    {
        private DataTemplate CreateExpiryYearTemplate()
        {
            // The factory runs once per cell the list creates, so every row gets its own views and
            // gesture.
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // The path is resolved against ExpiryYear rather than the row item, so the command
                // comes from the list's binding context while "." hands over the row's own item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectexpiryyear", source: ExpiryYear));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var checkImage = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                // The item's "checkimage" value drives the selection mark; the image only changes
                // if the item notifies a change.
                checkImage.SetBinding(Image.SourceProperty, "checkimage");

                var yearLabel = new Label
                {
                    Style = FindStyle("FontRegular"),
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                yearLabel.SetBinding(Label.TextProperty, "years");

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2)
                };
                rowLayout.Children.Add(checkImage);
                rowLayout.Children.Add(yearLabel);

                var divider = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var container = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10)
                };
                // Attached to the outer container, so taps on the padding, image, label and
                // divider all count.
                container.GestureRecognizers.Add(tapGesture);
                container.Children.Add(rowLayout);
                container.Children.Add(divider);

                var frame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    HasShadow = false,
                    Content = container
                };

                return new ViewCell { View = frame };
            });
        }

        private Style FindStyle(string key)
        {
            object value;
            // A key defined on the page shadows an application-wide one; a value that is not a
            // Style yields null.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // Null leaves the label with default styling.
            return null;
        }
    }
}
