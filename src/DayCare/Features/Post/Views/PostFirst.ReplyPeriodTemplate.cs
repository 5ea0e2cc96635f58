/*
 * Builds the row template for the reply-period list, with one ViewCell per item showing an icon
 * and a text label bound to that item. A tap anywhere on the row runs a command taken from the
 * list's own binding context and passes it the tapped item. The template holds no state; each
 * cell's bindings resolve against its own item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using NRIApp.Helpers;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class PostFirst : ContentPage
    {
        private DataTemplate CreateReplyPeriodTemplate()
        {
            // The factory lambda runs once per cell the list creates, so each cell gets its own
            // views and gesture recognizer rather than sharing instances.
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // A cell's BindingContext is its item, so the command path is resolved against
                // replyperiodlist instead; without that source the binding would look for
                // selectreplyperiod on the item and the tap would do nothing.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectreplyperiod", source: replyperiodlist));
                // The path "." passes the whole bound item as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var icon = new Image()
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                icon.SetBinding(Image.SourceProperty, "tsetvalimg");

                var label = new Label()
                {
                    Style = FindStyle("FontRegular"),
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                label.SetBinding(Label.TextProperty, "tsetval");

                var itemRow = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2)
                };
                itemRow.Children.Add(icon);
                itemRow.Children.Add(label);

                var divider = new BoxView()
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var itemContent = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10)
                };
                // The recognizer sits on the outer stack, so taps on the padding, the row or the
                // divider all fire it.
                itemContent.GestureRecognizers.Add(tapGesture);
                itemContent.Children.Add(itemRow);
                itemContent.Children.Add(divider);

                var frame = new Frame()
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    HasShadow = false,
                    Content = itemContent
                };

                var container = new StackLayout();
                container.Children.Add(frame);

                // The list needs a Cell, so the view tree is wrapped in a ViewCell.
                return new ViewCell() { View = container };
            });
        }
    }


}
