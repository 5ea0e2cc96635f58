/*
 * Builds the row template for a list of "to hour" choices. Each row shows an icon and a text taken
 * from the row's item, with a thin line beneath. Tapping a row runs a command found on the binding
 * context of dctohourpickerlist and passes it the tapped item.
 */
using NRIApp.DayCare.Features.Post.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class PostFirst : ContentPage
    {
        /// <summary>
        /// The factory lambda runs once for each cell the list creates, so every row gets its own
        /// controls and its own tap recognizer.
        /// </summary>
        private DataTemplate ToHourItemTemplate()
        {
            var dataTemplate = new DataTemplate(() =>
            {
                StackLayout ipdetails = new StackLayout();

                Frame aparef = new Frame()
                {
                    Margin = 0,
                    Padding = 0,
                    HasShadow = false
                };
                StackLayout aapart = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10)

                };
                TapGestureRecognizer tapgesture = new TapGestureRecognizer();
                // A row's BindingContext is its item, so the command is looked up on
                // dctohourpickerlist's BindingContext through an explicit source.
                tapgesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selecttoDChour", source: dctohourpickerlist));
                // The "." path passes the whole row item as the parameter, which tells the command
                // which entry was tapped.
                tapgesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                // The recognizer sits on the padded stack, so taps on the padding and the divider
                // also select the row.
                aapart.GestureRecognizers.Add(tapgesture);


                StackLayout oddtwoss = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2)

                };
                Image tsetvalimage = new Image()
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start,
                };
                // Icon and label bind to the row item's tsetvalimg and tsetval properties.
                tsetvalimage.SetBinding(Image.SourceProperty, new Binding("tsetvalimg"));
                oddtwoss.Children.Add(tsetvalimage);
                Label tsetvallabel = new Label()
                {
                    Style = (Style)Application.Current.Resources["FontRegular"],
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121"),
                };
                tsetvallabel.SetBinding(Label.TextProperty, new Binding("tsetval"));
                oddtwoss.Children.Add(tsetvallabel);
                aapart.Children.Add(oddtwoss);
                // A one-unit-high grey line separates this row from the next.
                aapart.Children.Add(new BoxView()
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                });
                aparef.Content = aapart;
                ipdetails.Children.Add(aparef);
                // The frame and stack are wrapped in a ViewCell, because a list takes rows as
                // cells.
                return new ViewCell() { View = ipdetails };
            });

            return dataTemplate;
        }
    }

}
