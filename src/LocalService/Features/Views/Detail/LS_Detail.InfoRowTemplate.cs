/*
 * Builds the row template for a business data list: each item becomes a ViewCell holding a
 * two-column grid, with submenu and price details on the left and a Get Quotes button on the
 * right. The text and visibility bindings resolve against the row's item, while the button's
 * command is taken from the binding context of listbizdata, so one command serves every row and
 * receives that row's item as its parameter.
 */
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.Views.Detail
{
    public partial class LS_Detail : ContentPage
    {
        private DataTemplate CreateBizDataItemTemplate()
        {
            // The factory lambda runs once for each cell the list creates, so every row gets its
            // own grid, labels and button rather than sharing instances.
            return new DataTemplate(() =>
            {
                // The -4 top margin pulls each row up by 4 units toward the row above, and the
                // padding of 10 sets the white inset around the content.
                var grid = new Grid
                {
                    BackgroundColor = Color.White,
                    Padding = new Thickness(10),
                    Margin = new Thickness(0, -4, 0, 0)
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The right column is fixed at 120 units for the button, and the star column takes
                // whatever width remains, so a change in screen width only affects the left side.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                // One auto-height row holds both columns, so the taller side sets the row's
                // height.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var infoLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(infoLayout, 0);
                Grid.SetColumn(infoLayout, 0);

                // A 14x14 icon followed by the submenu text, and the right margin of 10 keeps that
                // text away from the button column.
                var submenuLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 0, 10, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                submenuLayout.Children.Add(new Image
                {
                    Source = "TechJobIcon.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 14,
                    WidthRequest = 14
                });
                var submenuLabel = new Label
                {
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                submenuLabel.SetBinding(Label.TextProperty, ".Submenu");
                submenuLayout.Children.Add(submenuLabel);
                infoLayout.Children.Add(submenuLayout);

                var priceLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The whole price row, icon included, is hidden when OriginalpriceVisible is
                // false, leaving only the submenu line.
                priceLayout.SetBinding(VisualElement.IsVisibleProperty, ".OriginalpriceVisible");
                priceLayout.Children.Add(new Image
                {
                    Source = "inclass.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 14,
                    WidthRequest = 14
                });
                var priceLabel = new Label
                {
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                priceLabel.SetBinding(Label.TextProperty, ".Originalprice");
                priceLayout.Children.Add(priceLabel);
                infoLayout.Children.Add(priceLayout);
                grid.Children.Add(infoLayout);

                // End alignment keeps the button at the bottom of the row when the info column is
                // taller.
                var buttonLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(buttonLayout, 0);
                Grid.SetColumn(buttonLayout, 1);

                var quoteButton = new Button
                {
                    Text = "Get Quotes ",
                    TextColor = Color.White,
                    BackgroundColor = Color.FromHex("#F89406"),
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.End
                };
                // A row's binding context is its item, so the command is fetched from
                // listbizdata's BindingContext; without this source the path would be looked up on
                // the item.
                quoteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.Bizmoduleleadcommand", source: listbizdata));
                // The path "." passes the row's item itself to the command.
                quoteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                buttonLayout.Children.Add(quoteButton);
                grid.Children.Add(buttonLayout);

                var container = new StackLayout();
                container.Children.Add(grid);

                return new ViewCell { View = container };
            });
        }
    }
}
