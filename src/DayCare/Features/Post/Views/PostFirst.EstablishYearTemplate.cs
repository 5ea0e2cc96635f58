/*
 * Builds, in code, the row template for the establish-year list on the PostFirst page. Each row
 * shows a bound image and year text above a thin divider. Tapping anywhere in a row sends that
 * row's item to the selectestablishyear command on the list's binding context. Style lookup checks
 * the page's own resources before the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class PostFirst : ContentPage
    {
        private DataTemplate CreateEstablishYearItemTemplate()
        {
            // The factory runs once for each cell created, so every row gets its own gesture
            // recognizer and views instead of sharing instances.
            return new DataTemplate(() =>
            {
                var yearTap = new TapGestureRecognizer();
                // A cell's binding context is its single item, which has no such command, so the
                // binding uses establishyearlist as its source and follows "BindingContext." to
                // reach the command on the list's context.
                yearTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectestablishyear", source: establishyearlist));
                // The path "." passes the whole tapped item as the command parameter.
                yearTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var yearImage = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                yearImage.SetBinding(Image.SourceProperty, "tsetvalimg");

                var yearLabel = new Label
                {
                    Style = FindPageStyle("FontRegular"),
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                yearLabel.SetBinding(Label.TextProperty, "tsetval");

                var yearRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2)
                };
                yearRow.Children.Add(yearImage);
                yearRow.Children.Add(yearLabel);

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
                // The tap is attached to the outer layout, so the image, the label, the padding
                // and the divider all respond to it.
                itemLayout.GestureRecognizers.Add(yearTap);
                itemLayout.Children.Add(yearRow);
                itemLayout.Children.Add(divider);

                var itemFrame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    HasShadow = false,
                    Content = itemLayout
                };

                var cellLayout = new StackLayout();
                cellLayout.Children.Add(itemFrame);

                return new ViewCell { View = cellLayout };
            });
        }

        private Style FindPageStyle(string key)
        {
            // A page resource wins over an application resource with the same key, and a value
            // that is not a Style fails the cast.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            // If neither dictionary has the key, this indexer throws KeyNotFoundException.
            return (Style)Application.Current.Resources[key];
        }
	}
}
