/*
 * Builds the row template for a list of rent amounts on this page. Each row shows the item's check
 * image and rent text above a thin separator, inside a shadowless frame within a ViewCell. A tap
 * anywhere in the padded container sends the row item to the Selectrent command, which is read
 * from listdata's binding context. FindStyle supplies the label's font style.
 */
using NRIApp.Roommates.Features.Post.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Roommates.Features.Post.Views
{
    public partial class lcf : ContentPage
    {
        private DataTemplate CreateRentAmountTemplate()
        {
            // The factory runs once for each cell created, so every row gets its own recognizer
            // and views instead of sharing instances.
            return new DataTemplate(() =>
            {
                var tap = new TapGestureRecognizer();
                // The cell's own context is the row item, so the command path starts at listdata
                // to reach the page-level context instead.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Selectrent", source: listdata));
                // The path "." binds the whole row item as the parameter, so Selectrent receives
                // the tapped item itself.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var checkImage = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                // The check image follows the item's checkimage value, so showing the selection
                // depends on Selectrent updating that property on the item.
                checkImage.SetBinding(Image.SourceProperty, "checkimage");

                var rentLabel = new Label
                {
                    Style = FindStyle("FontRegular"),
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                rentLabel.SetBinding(Label.TextProperty, "rentamt");

                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2),
                    Children = { checkImage, rentLabel }
                };

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var container = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10),
                    Children = { row, separator }
                };
                // Attaching the tap to the container makes the padding, image, label and separator
                // all respond to it.
                container.GestureRecognizers.Add(tap);

                var frame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    HasShadow = false,
                    Content = container
                };

                return new ViewCell { View = frame };
            });
        }

        /// <summary>
        /// Page resources win over application resources when both hold the key; a missing key or a
        /// non-Style value returns null, leaving the label unstyled.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
