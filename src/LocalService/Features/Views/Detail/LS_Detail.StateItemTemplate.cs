/*
 * Builds the row template for a list: each row is a teal horizontal bar with a fixed book icon,
 * the item's Name and an icon bound to the item's StateIcon. Tapping a row runs the
 * RefreshItemsCommand found on listbizdata's binding context, passing that row's item.
 */
using Xamarin.Forms;
using NRIApp.Helpers;
using Plugin.Share;

namespace NRIApp.LocalService.Features.Views.Detail
{
    public partial class LS_Detail : ContentPage
    {
        private DataTemplate CreateStateItemTemplate()
        {
            // The factory lambda runs for each cell the list creates, so every row gets its own
            // views and gesture recognizer.
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // The source is listbizdata, not the row, because the row's BindingContext is the
                // item itself.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RefreshItemsCommand", source: listbizdata));
                // The path "." passes the whole row item as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    BackgroundColor = Color.FromHex("#6DCDC5"),
                    Padding = new Thickness(10)
                };
                // The whole bar takes taps, not just the label.
                layout.GestureRecognizers.Add(tapGesture);

                var bookIcon = new Image
                {
                    Source = ImageSource.FromFile("ebook2.png"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 14,
                    WidthRequest = 14
                };
                layout.Children.Add(bookIcon);

                // StartAndExpand takes the spare width, pushing the state icon to the right edge.
                var nameLabel = new Label
                {
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                layout.Children.Add(nameLabel);

                var stateIcon = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 14,
                    WidthRequest = 14
                };
                // No fixed source is set, so the icon shown depends on each item's StateIcon
                // value.
                stateIcon.SetBinding(Image.SourceProperty, new Binding("StateIcon"));
                layout.Children.Add(stateIcon);

                return new ViewCell { View = layout };
            });
        }
    }
}
