/*
 * Builds the row template for a city list: each row shows the item's citystatecode above a thin
 * separator, and tapping the row runs cityListcommand from the BindingContext of listdata, passing
 * the tapped item.
 */
using Newtonsoft.Json;
using NRIApp.Behaviors;
using NRIApp.Controls;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.ViewModels;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalService.Features.Views.Posting
{
    public partial class LS_Payment : ContentPage
    {
        public LS_Payment()
        {
            InitializeComponent();
        }

        private DataTemplate CityItemTemplate()
        {
            // The factory runs once per displayed item, so every row gets its own controls whose
            // BindingContext is that item.
            return new DataTemplate(() =>
            {
                var cityLabel = new Label
                {
                    FontSize = 14,
                    TextColor = Color.FromHex("#212121"),
                    Margin = new Thickness(0, 0, 0, 5)
                };
                cityLabel.SetBinding(Label.TextProperty, "citystatecode");

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var innerLayout = new StackLayout
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                innerLayout.Children.Add(cityLabel);
                innerLayout.Children.Add(separator);

                var tap = new TapGestureRecognizer();
                // The row's BindingContext is the city item, so the command is looked up through
                // listdata's BindingContext instead.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.cityListcommand", source: listdata));
                // The "." path passes the whole tapped item as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var outerLayout = new StackLayout
                {
                    BackgroundColor = Color.FromHex("#F8F8F8")
                };
                // The tap is on the outer layout, so taps on the padding or separator also run the
                // command.
                outerLayout.GestureRecognizers.Add(tap);
                outerLayout.Children.Add(innerLayout);

                return new ContentView { Content = outerLayout };
            });
        }
    }
}
