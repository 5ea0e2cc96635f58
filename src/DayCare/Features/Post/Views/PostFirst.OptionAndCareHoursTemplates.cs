/*
 * Builds the two row templates for the PostFirst page in code instead of XAML. Each DataTemplate
 * calls its factory once per displayed item, so every row gets its own views, bound to that row's
 * item. The option template shows an icon and text inside a ViewCell. The care-hours template
 * shows a day and a from/to time, plus a Remove tap that calls a command on the list's own binding
 * context.
 */
using NRIApp.DayCare.Features.Post.Models;
using NRIApp.DayCare.Features.Post.ViewModels;
using Plugin.Share;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class PostFirst : ContentPage
    {
        private DataTemplate CreateOptionTemplate()
        {
            // Wraps the factory in a ViewCell-producing template, the cell type a ListView expects
            // for its rows.
            return new DataTemplate(CreateOptionCell);
        }

        private DataTemplate CreateCareHoursTemplate()
        {
            // This factory returns a View rather than a Cell, so its template cannot serve a
            // ListView, which needs Cells.
            return new DataTemplate(CreateCareHoursItem);
        }

        private object CreateOptionCell()
        {
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 5)
            };

            var icon = new Image
            {
                HeightRequest = 24,
                WidthRequest = 24
            };
            // Binding paths resolve against the row's item, which the list sets as each row's
            // BindingContext.
            icon.SetBinding(Image.SourceProperty, new Binding("tsetvalimg"));
            layout.Children.Add(icon);

            var text = new Label
            {
                FontSize = 14,
                TextColor = Color.Black,
                Style = FindStyle("FontRegular")
            };
            text.SetBinding(Label.TextProperty, new Binding("tsetval"));
            layout.Children.Add(text);

            return new ViewCell { View = layout };
        }

        private object CreateCareHoursItem()
        {
            var outer = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 10)
            };

            var grid = new Grid();

            var dayLayout = new StackLayout();
            Grid.SetColumn(dayLayout, 0);
            Grid.SetRow(dayLayout, 0);
            var dayLabel = new Label();
            dayLabel.SetBinding(Label.TextProperty, new Binding("day"));
            dayLayout.Children.Add(dayLabel);
            grid.Children.Add(dayLayout);

            var fromLayout = new StackLayout();
            Grid.SetColumn(fromLayout, 1);
            Grid.SetRow(fromLayout, 0);
            var fromLabel = new Label();
            fromLabel.SetBinding(Label.TextProperty, new Binding("fromhour"));
            fromLayout.Children.Add(fromLabel);
            grid.Children.Add(fromLayout);

            var toLayout = new StackLayout();
            Grid.SetColumn(toLayout, 2);
            Grid.SetRow(toLayout, 0);
            var toLabel = new Label();
            toLabel.SetBinding(Label.TextProperty, new Binding("tohour"));
            toLayout.Children.Add(toLabel);
            grid.Children.Add(toLayout);

            var removeLayout = new StackLayout();
            Grid.SetColumn(removeLayout, 3);
            Grid.SetRow(removeLayout, 0);
            var removeTap = new TapGestureRecognizer();
            // The row's context is a single hours entry, so the command is taken from the named
            // list's BindingContext. That element is looked up each time a row is built, so it
            // must already exist by then.
            removeTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.Taptoremovecarecenterhours", source: this.FindByName<Element>("addhourstimingslist")));
            // Passes the row's own item as the parameter, so the command knows which hours entry
            // to remove.
            removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            removeLayout.GestureRecognizers.Add(removeTap);
            var removeLabel = new Label
            {
                Text = "Remove",
                TextColor = Color.FromRgb(46, 116, 240)
            };
            removeLayout.Children.Add(removeLabel);
            grid.Children.Add(removeLayout);

            outer.Children.Add(grid);

            return new ContentView { Content = outer };
        }
    }
}
