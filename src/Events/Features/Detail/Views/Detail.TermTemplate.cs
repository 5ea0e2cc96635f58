/*
 * Builds the item template for a list of terms, in which each item shows a small gray check icon
 * followed by the text of the item's "term" member, taken from its binding context.
 */
using Xamarin.Forms;

namespace NRIApp.Events.Features.Detail.Views
{
    public partial class Detail : ContentPage
    {
        private DataTemplate CreateTermTemplate()
        {
            // The factory lambda runs for each item the template renders, so every item gets its
            // own image, label and row.
            return new DataTemplate(() =>
            {
                // Both start-aligned with a 2-unit top margin, the icon sits just below the
                // label's top edge.
                var checkImage = new Image
                {
                    Source = "CheckedGray.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 14d,
                    WidthRequest = 14d,
                    Margin = new Thickness(0d, 2d, 0d, 0d)
                };

                var termLabel = new Label();
                termLabel.SetBinding(Label.TextProperty, "term");
                termLabel.Style = FindStyle("FontRegular");
                termLabel.FontSize = 14d;
                termLabel.HorizontalTextAlignment = TextAlignment.Start;
                // StartAndExpand gives the label the row's width left over after the 14-unit icon.
                termLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                termLabel.VerticalOptions = LayoutOptions.Start;
                termLabel.TextColor = Color.FromRgb(129, 128, 128);

                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                row.Children.Add(checkImage);
                row.Children.Add(termLabel);

                return new ContentView
                {
                    Content = row
                };
            });
        }
    }
}
