/*
 * Builds the row template for a day list: each cell shows an image and a text bound to the item's
 * tsetvalimg and tsetval, with a thin divider under them, and a tap on the row runs a command on
 * the list's binding context with the tapped item as its parameter. Style lookup checks the page's
 * resources before the application's.
 */
using Xamarin.Forms;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class PostFirst : ContentPage
    {
        private DataTemplate CreateDayListItemTemplate()
        {
            // The factory runs once per cell the list creates, so each cell gets its own views and
            // gesture recognizer.
            return new DataTemplate(() =>
            {
                var tapGestureRecognizer = new TapGestureRecognizer();
                // A cell's binding context is its item, so the command is reached through
                // dcdaylist's BindingContext rather than the item.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectDCday", source: dcdaylist));
                // The "." path passes the whole bound item to the command.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var image = new Image
                {
                    HeightRequest = 20.0,
                    WidthRequest = 20.0,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                image.SetBinding(Image.SourceProperty, new Binding("tsetvalimg"));

                var label = new Label
                {
                    Style = GetStyleResource("FontRegular"),
                    FontSize = 14.0,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                label.SetBinding(Label.TextProperty, new Binding("tsetval"));

                var stackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2.0)
                };
                stackLayout.Children.Add(image);
                stackLayout.Children.Add(label);

                var boxView = new BoxView
                {
                    HeightRequest = 1.0,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var rowLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10.0, 5.0, 10.0, 10.0)
                };
                // The recognizer sits on the row layout, so taps on the padding, image, label or
                // divider all trigger it.
                rowLayout.GestureRecognizers.Add(tapGestureRecognizer);
                rowLayout.Children.Add(stackLayout);
                rowLayout.Children.Add(boxView);

                var frame = new Frame
                {
                    Margin = new Thickness(0.0),
                    Padding = new Thickness(0.0),
                    HasShadow = false,
                    Content = rowLayout
                };

                var cellLayout = new StackLayout();
                cellLayout.Children.Add(frame);

                return new ViewCell { View = cellLayout };
            });
        }

        private Style GetStyleResource(string key)
        {
            object value;
            // Page resources win over application resources under the same key; the null check
            // lets the lookup fall through when the page has no dictionary.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return (Style)value;
            // A value under this key that is not a Style makes the cast throw
            // InvalidCastException.
            return (Style)Application.Current.Resources[key];
        }
    }
}
