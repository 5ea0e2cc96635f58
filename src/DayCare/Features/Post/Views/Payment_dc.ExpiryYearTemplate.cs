/*
 * Builds the row template for a list of card expiry years, as part of the payment page. Each row
 * created from the template shows a check image, the year text and a thin divider, all inside a
 * frame. Tapping a row runs the selectexpiryyear command, found on the binding context of the page
 * element named ExpiryYear, and passes the tapped row's item to it.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using NRIApp.Helpers;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class Payment_dc : ContentPage
    {
        DataTemplate LoadDataTemplate()
        {
            // The factory lambda runs for each cell created, so every row gets its own views and
            // tap recognizer.
            return new DataTemplate(() =>
            {
                Frame frame = new Frame()
                {
                    Margin = 0,
                    Padding = 0,
                    HasShadow = false
                };

                StackLayout checkStackLayout = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10)
                };
                var yearTap = new TapGestureRecognizer();
                // The source is the named element, so the command is looked up on that element's
                // binding context rather than on the row item.
                yearTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectexpiryyear", source: FindByName("ExpiryYear")));

                // The "." path passes the whole row item as the parameter, which tells the command
                // which year was tapped.
                yearTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                // The recognizer sits on the outer stack, so a tap anywhere in the row's padded
                // area fires it.
                checkStackLayout.GestureRecognizers.Add(yearTap);

                StackLayout categoryStackLayout = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2)
                };

                Image checkImage = new Image();
                checkImage.SetBinding(Image.SourceProperty, "checkimage");

                checkImage.HeightRequest = 20;
                checkImage.WidthRequest = 20;

                checkImage.VerticalOptions = LayoutOptions.CenterAndExpand;
                checkImage.HorizontalOptions = LayoutOptions.Start;
                categoryStackLayout.Children.Add(checkImage);

                Label nameLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["FontRegular"],
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121"),
                    FontSize = 14
                };
                nameLabel.SetBinding(Label.TextProperty, "years");
                categoryStackLayout.Children.Add(nameLabel);

                checkStackLayout.Children.Add(categoryStackLayout);
                BoxView divider = new BoxView()
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                checkStackLayout.Children.Add(divider);
                frame.Content = checkStackLayout;
                // The frame is wrapped in a ViewCell so the template yields a cell.
                return new ViewCell { View = frame };
            });
        }
    }
}
