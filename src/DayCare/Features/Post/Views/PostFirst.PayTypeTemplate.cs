/*
 * Builds the row template for a pay-type list: each row shows a check image and a pay-type label
 * taken from its item, above a thin divider, and a tap anywhere on the row sends that item to a
 * command looked up on the list's binding context rather than on the item.
 */
using NRIApp.DayCare.Features.Post.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class PostFirst : ContentPage
    {
        private DataTemplate CreatePayTypeTemplate()
        {
            // The factory runs once per created cell, so each row gets its own views and its own
            // gesture recognizer.
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // Using paytypelist as the binding source reaches past the row's item, which is
                // the row's own context, to the list's BindingContext, where selectpaytype is
                // resolved.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectpaytype", source: paytypelist));
                // The "." path passes the whole item as the parameter, so the command receives the
                // pay type that was tapped.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var checkImage = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                // The checked look follows the item's checkimage value, so showing a new selection
                // means changing that property on the item.
                checkImage.SetBinding(Image.SourceProperty, new Binding("checkimage"));

                var payTypeLabel = new Label
                {
                    Style = FindStyle("FontRegular"),
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                payTypeLabel.SetBinding(Label.TextProperty, new Binding("paytype"));

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2)
                };
                rowLayout.Children.Add(checkImage);
                rowLayout.Children.Add(payTypeLabel);

                var divider = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var itemLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10)
                };
                // Putting the recognizer on the outer layout lets taps on the image, label,
                // padding or divider all select the row.
                itemLayout.GestureRecognizers.Add(tapGesture);
                itemLayout.Children.Add(rowLayout);
                itemLayout.Children.Add(divider);

                var frame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    HasShadow = false,
                    Content = itemLayout
                };

                var container = new StackLayout();
                container.Children.Add(frame);

                return new ViewCell { View = container };
            });
        }
    }
}
