/*
 * Builds the row template for a list of stay periods. Each cell shows an image bound to the item's
 * checkimage and a label bound to its stayperiodtxt, with a thin divider underneath. Tapping a row
 * runs the Selectstayperiod command found on the BindingContext of the stayperiod element, passing
 * that row's item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Roommates.Features.Post.ViewModels;

namespace NRIApp.Roommates.Features.Post.Views
{
    public partial class lcf : ContentPage
    {
        private DataTemplate CreateStayPeriodItemTemplate()
        {
            // The factory lambda runs once for each cell created, so every row gets its own
            // gesture recognizer and views.
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // The source is stayperiod, so this path is read from that element's
                // BindingContext rather than from the row's own item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.Selectstayperiod", source: stayperiod));
                // The path "." passes the whole row item as the command parameter, so the command
                // can tell which period was tapped.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var checkImage = new Image
                {
                    HeightRequest = 20d,
                    WidthRequest = 20d,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                checkImage.SetBinding(Image.SourceProperty, new Binding("checkimage"));

                var periodLabel = new Label
                {
                    FontSize = 14d,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                // The style is set only when FindStyle returns one; otherwise the label keeps just
                // its inline settings.
                var fontStyle = FindStyle("FontRegular");
                if (fontStyle != null)
                    periodLabel.Style = fontStyle;
                periodLabel.SetBinding(Label.TextProperty, new Binding("stayperiodtxt"));

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2d)
                };
                rowLayout.Children.Add(checkImage);
                rowLayout.Children.Add(periodLabel);

                var separator = new BoxView
                {
                    HeightRequest = 1d,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var container = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10d, 5d, 10d, 10d)
                };
                // The gesture sits on the outer container, so a tap on the padding or the divider
                // also selects the row.
                container.GestureRecognizers.Add(tapGesture);
                container.Children.Add(rowLayout);
                container.Children.Add(separator);

                var frame = new Frame
                {
                    Margin = new Thickness(0d),
                    Padding = new Thickness(0d),
                    HasShadow = false,
                    Content = container
                };

                // A frame with no margin, padding or shadow wraps the content without adding space
                // around it.
                return new ViewCell { View = frame };
            });
        }
    }
}
