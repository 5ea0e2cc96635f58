/*
 * Builds the cell template for the bath-type list. Each cell shows a check image and a caption
 * above a thin divider, and a tap runs the Selectbathtype command of the page's view model with
 * the tapped item. Items must expose checkimage and attachedbath properties.
 */
using NRIApp.Helpers;
using Xamarin.Forms;

namespace NRIApp.Roommates.Features.Post.Views
{
    public partial class lcf : ContentPage
    {
        private DataTemplate CreateBathTypeTemplate()
        {
            return new DataTemplate(() =>
            {
                var tap = new TapGestureRecognizer();
                // The cell's own BindingContext is the list item, so the command is taken from the
                // bathtype element's BindingContext. The lambda reads bathtype each time it builds
                // a cell, so bathtype must be set before the list creates cells.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Selectbathtype", source: bathtype));
                // The path "." passes the whole item, not one of its properties, as the command
                // parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var checkImage = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                checkImage.SetBinding(Image.SourceProperty, "checkimage");

                var caption = new Label
                {
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                // A dynamic resource keeps the label in step with the FontRegular style if that
                // resource changes.
                caption.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                caption.SetBinding(Label.TextProperty, "attachedbath");

                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2),
                    Children = { checkImage, caption }
                };

                var divider = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10),
                    Children = { row, divider }
                };
                // The tap sits on the outer stack, so taps on the padding and the divider also
                // select the item.
                content.GestureRecognizers.Add(tap);

                return new ViewCell
                {
                    View = new Frame
                    {
                        Margin = new Thickness(0),
                        Padding = new Thickness(0),
                        HasShadow = false,
                        Content = content
                    }
                };
            });
        }

    }
}
