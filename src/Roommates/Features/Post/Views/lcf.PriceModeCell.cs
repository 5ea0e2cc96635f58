/*
 * Builds the row template for a list of price modes. Each row shows a check image and a label,
 * both bound to the row's item, with a thin separator line below. Tapping anywhere in the padded
 * container runs the Selectpricemode command from the binding context of pricemode and passes the
 * row's item, so selection is handled there and not in the cell.
 */
using NRIApp.Controls;
using NRIApp.Helpers;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Roommates.Features.Post.Views
{
    public partial class lcf : ContentPage
    {
        private ViewCell LoadPriceModeCell()
        {
            var tapGesture = new TapGestureRecognizer();
            // The command is resolved from pricemode's BindingContext, not from the row item that
            // becomes this cell's context.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Selectpricemode", source: pricemode));
            // The "." binding passes the whole row item as the parameter, so the command receives
            // the mode that was tapped.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var checkImage = new Image
            {
                HeightRequest = 20d,
                WidthRequest = 20d,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            // The source comes from the item's checkimage property, so each item decides which
            // check picture its row shows.
            checkImage.SetBinding(Image.SourceProperty, new Binding("checkimage"));

            object fontRegular;
            // The page's own resources are searched first. The application's dictionary is used
            // only when the page has no FontRegular entry.
            if (!Resources.TryGetValue("FontRegular", out fontRegular))
            {
                fontRegular = Application.Current.Resources["FontRegular"];
            }

            var priceModeLabel = new Label
            {
                Style = (Style)fontRegular,
                FontSize = 14d,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.FromHex("#212121")
            };
            priceModeLabel.SetBinding(Label.TextProperty, new Binding("pricemode"));

            var rowLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(2d)
            };
            rowLayout.Children.Add(checkImage);
            rowLayout.Children.Add(priceModeLabel);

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
            // The gesture is attached to the outer container rather than the inner row, so taps on
            // its padding and on the separator also select the item.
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

            // The Frame has zero margin and padding and no shadow, so it only wraps the container
            // without changing the layout.
            return new ViewCell { View = frame };
        }
    }
}
