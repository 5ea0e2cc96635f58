/*
 * Builds the row template for the from-hour picker list. Each row shows an image bound to the
 * item's tsetvalimg and a label bound to its tsetval, with a divider below them. Tapping a row
 * runs the selectfromDChour command from the list's BindingContext and passes the tapped item as
 * its parameter.
 */
using Xamarin.Forms;
using Plugin.Connectivity;
using Acr.UserDialogs;
using NRIApp.Helpers;

namespace NRIApp.DayCare.Features.Post.Views
{ 
    public partial class PostFirst : ContentPage
	{ 
        private DataTemplate CreateFromHourItemTemplate()
        {
            // The factory runs once per created cell, so each cell gets its own views and gesture,
            // and dcfromhourpickerlist is read at that moment.
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // The command is bound through the list's BindingContext, because inside the cell
                // the BindingContext is the hour item itself.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.selectfromDChour", source: dcfromhourpickerlist));
                // The "." path passes the whole row item as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var icon = new Image
                {
                    HeightRequest = 20d,
                    WidthRequest = 20d,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                icon.SetBinding(Image.SourceProperty, "tsetvalimg");

                var hourLabel = new Label
                {
                    Style = FindStyle("FontRegular"),
                    FontSize = 14d,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                hourLabel.SetBinding(Label.TextProperty, "tsetval");

                var rowContent = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2d)
                };
                rowContent.Children.Add(icon);
                rowContent.Children.Add(hourLabel);

                var divider = new BoxView
                {
                    HeightRequest = 1d,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var row = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10d, 5d, 10d, 10d)
                };
                // The tap is attached to the outer row, so taps on its padding or divider also
                // select the hour.
                row.GestureRecognizers.Add(tapGesture);
                row.Children.Add(rowContent);
                row.Children.Add(divider);

                var frame = new Frame
                {
                    Margin = new Thickness(0d),
                    Padding = new Thickness(0d),
                    HasShadow = false,
                    Content = row
                };

                var container = new StackLayout();
                container.Children.Add(frame);

                // A ViewCell is returned because list item templates must produce a Cell rather
                // than a plain View.
                return new ViewCell { View = container };
            });
        }
    }
}
