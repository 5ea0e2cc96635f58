using System;
using Acr.UserDialogs;
using NRIApp.Model;
using NRIApp.Resources;
using NRIApp.Service;
using NRIApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace NRIApp.LocalService.Features.Views.Detail
{
    public partial class OnlineClassPayment : ContentPage
    {
        /// <summary>
        /// Checkout page; the constructor builds the row template for the city picker list, since
        /// each city row is created in code rather than in XAML.
        /// </summary>
        public OnlineClassPayment()
        {
            InitializeComponent();
            // The template runs once per list row, so each row gets its own layout, tap recognizer
            // and bindings.
            listdata.ItemTemplate = new DataTemplate(() =>
            {
                var stackLayout = new StackLayout
                {
                    BackgroundColor = Color.FromRgb(248, 248, 248)
                };
                var tapGestureRecognizer = new TapGestureRecognizer();
                // The command binds through the list's BindingContext, not the row's, because a
                // row's BindingContext is the city item itself and has no LocationCmd.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.LocationCmd", source: listdata));
                // "." passes the whole city item as the command parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                stackLayout.GestureRecognizers.Add(tapGestureRecognizer);
                var layout = new StackLayout()
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand

                };

                var local = new Label()
                {
                    FontSize = Convert.ToDouble("14"),
                    Style = (Style)Application.Current.Resources["FontRegular"],
                    TextColor = Color.FromRgb(33, 33, 33),
                    Margin = new Thickness(0, 0, 0, 5),

                }; local.SetBinding(Label.TextProperty, "citystatecode");

                layout.Children.Add(local);

                // A 1-unit-high grey BoxView serves as the divider under each city.
                var boxView = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromRgb(224, 224, 224),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                layout.Children.Add(boxView);
                stackLayout.Children.Add(layout);
                return new ContentView { Content = stackLayout };
            });
        }
    }
}
