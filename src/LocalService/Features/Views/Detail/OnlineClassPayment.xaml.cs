/*
 * Builds the payment page for an online class: after loading the XAML it gives the page a view
 * model that receives the page itself, hides the navigation back button, and assigns item
 * templates built in code to three lists. Each template binds its row to properties of the item
 * and sends taps to a command looked up on a named element's BindingContext, passing the tapped
 * item as the parameter. Rows in g1 show a Description, ExpiryMonth rows show a check image beside
 * a months text, and listdata rows show citystatecode. The page keeps no state of its own, so what
 * a tap does depends on those commands.
 */
using System;
using Acr.UserDialogs;
using NRIApp.Model;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.Services;
using NRIApp.LocalService.Features.ViewModels;
using Plugin.Connectivity;
using NRIApp.Popups;
using Newtonsoft.Json;
using NRIApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace NRIApp.LocalService.Features.Views.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineClassPayment : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineClassPayment"/> class.
        /// </summary>
        public OnlineClassPayment()
        {
            // Must run before anything else here, because g1, ExpiryMonth, listdata and
            // listlocaddress are the elements created from the XAML and are null until it runs.
            InitializeComponent();
         
            // The view model is handed this page instance, so it can reach the page directly as
            // well as through bindings.
            BindingContext = new OnlineClassPaymentViewModel(this);
            // An empty back button title means the next pushed page shows no text beside its back
            // arrow.
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
       


            // The delegate is called for each realized row, so every row gets its own views and
            // its own tap recognizer.
            g1.ItemTemplate = new DataTemplate(() =>
            {
                var view = new ContentView();
                var stacklayout = new StackLayout() { BackgroundColor = Xamarin.Forms.Color.FromHex("#F8F8F8") };
                var addressTap = new TapGestureRecognizer();
                // The binding source is listlocaddress, not g1, so a tap runs Selectgoogleaddress
                // from whatever object listlocaddress is bound to.
                addressTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Selectgoogleaddress", source: listlocaddress));
                // The path "." passes the tapped item itself as the command parameter.
                addressTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                stacklayout.GestureRecognizers.Add(addressTap);

                var descriptionLabel = new Label
                {
                    FontSize = 14, Style = (Style)Application.Current.Resources["FontRegular"], TextColor = Xamarin.Forms.Color.FromHex("#212121"), Margin = new Thickness(0, 0, 0, 5),
                };
                // Description is read from each item, so items without that property show an empty
                // label.
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));

                var mainView = new StackLayout()
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        descriptionLabel,
                       
                        new BoxView { HeightRequest = 1, BackgroundColor = Xamarin.Forms.Color.FromHex("#E0E0E0"), VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand },
                    }
                };
                stacklayout.Children.Add(mainView);
                view.Content = stacklayout;
                return view;
            });

            // ExpiryMonth uses a ViewCell, while the g1 and listdata templates return ContentView
            // rows.
            ExpiryMonth.ItemTemplate = new DataTemplate(() =>
            {
                var cell = new ViewCell();
                var stacklayout = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10),
                };
                var TapSelectExpiryMonth = new TapGestureRecognizer();
                // The tap resolves selectexpirymonth through ExpiryMonth's own BindingContext, and
                // the lowercase name must match that property exactly for the binding to find it.
                TapSelectExpiryMonth.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectexpirymonth", source: ExpiryMonth));
                TapSelectExpiryMonth.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                stacklayout.GestureRecognizers.Add(TapSelectExpiryMonth);

                var checkImage = new Image() { HeightRequest = 20, WidthRequest = 20, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Start };
                // checkimage is read from each month item, so a change to the selected month shows
                // only if the item updates that value.
                checkImage.SetBinding(Image.SourceProperty, new Binding("checkimage"));

                var monthLabel = new Label()
                {
                    FontSize = 14,
                    Style = (Style)Application.Current.Resources["FontRegular"],
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Xamarin.Forms.Color.FromHex("#212121")
                };
                // months is the text of the row, for example one month name per item.
                monthLabel.SetBinding(Label.TextProperty, new Binding("months"));

                var mainView = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2, 2, 2, 2),
                    Children =
                    {
                        checkImage,
                        monthLabel
                    }

                };
                stacklayout.Children.Add(mainView);
                stacklayout.Children.Add(new BoxView { HeightRequest = 1, BackgroundColor = Xamarin.Forms.Color.FromHex("#E0E0E0"), VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand });
                // The Frame has no margin, padding or shadow, so it only wraps the row and its
                // divider without changing their spacing.
                cell.View = new Frame()
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0, 0, 0, 0),
                    HasShadow = false,
                    Content = stacklayout
                };
                return cell;
            });

            // This template works like g1's but takes its command from listdata's own
            // BindingContext.
            listdata.ItemTemplate = new DataTemplate(() =>
            {
                var stackLayout = new StackLayout
                {
                    BackgroundColor = Color.FromRgb(248, 248, 248)
                };
                var tapGestureRecognizer = new TapGestureRecognizer();
                // LocationCmd receives the tapped location item, because the parameter binding
                // below also uses ".".
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.LocationCmd", source: listdata));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                stackLayout.GestureRecognizers.Add(tapGestureRecognizer);
                var layout = new StackLayout()
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand

                };

                // The label text is bound to citystatecode on each item.
                var cityLabel = new Label()
                {
                    FontSize = 14,
                    Style = (Style)Application.Current.Resources["FontRegular"],
                    TextColor = Color.FromRgb(33, 33, 33),
                    Margin = new Thickness(0, 0, 0, 5),

                }; cityLabel.SetBinding(Label.TextProperty, "citystatecode");

                layout.Children.Add(cityLabel);

                var boxView = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromRgb(224, 224, 224),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                layout.Children.Add(boxView);
                stackLayout.Children.Add(layout);
                // Wrapping the layout in a ContentView gives each row the same outer shape as the
                // g1 template.
                return new ContentView { Content = stackLayout };
            });
        }
    }
}
