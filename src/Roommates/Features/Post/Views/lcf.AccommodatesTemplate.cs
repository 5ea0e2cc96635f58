/*
 * Builds, in code, the row template for a list of accommodation choices: each row shows a check
 * image and a count text bound to its item, with a thin divider below. Tapping a row sends that
 * item to the Selectaccomodate command found on the BindingContext of `accomodate`, so the
 * selection logic lives in that context and not in the row.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using NRIApp;
using NRIApp.Helpers;
using NRIApp.Controls;
using Acr.UserDialogs;
using NRIApp.Model;
using NRIApp.Roommates.Features.Post.Models;
using NRIApp.Roommates.Features.Post.ViewModels;
using Refit;
using NRIApp.Roommates.Features.Post.Views;

namespace NRIApp.Roommates.Features.Post.Views
{
    public partial class lcf : ContentPage
    {

        private DataTemplate CreateAccomodateItemTemplate()
        {
            // The factory runs once for each cell created, so every row gets its own gesture and
            // views; a view can have only one parent, so they could not be shared between rows.
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // Setting the source to `accomodate` lets the binding reach past the row's own
                // context, which is the item, to the command; a plain path would look for
                // Selectaccomodate on the item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Selectaccomodate", source: accomodate));
                // The path "." passes the whole item as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var checkImage = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                // The image and text are read from each item, so changing them updates the row
                // only if the item raises change notifications.
                checkImage.SetBinding(Image.SourceProperty, new Binding("checkimage"));

                var countLabel = new Label
                {
                    Style = FindStyle("FontRegular"),
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                countLabel.SetBinding(Label.TextProperty, new Binding("accomodatecnt"));

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2)
                };
                rowLayout.Children.Add(checkImage);
                rowLayout.Children.Add(countLabel);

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
                // The gesture sits on the outer layout, so a tap anywhere in the row, padding
                // included, selects it.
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

                // A ViewCell wraps the frame so the template returns a cell.
                return new ViewCell { View = frame };
            });
        }
    }
}
