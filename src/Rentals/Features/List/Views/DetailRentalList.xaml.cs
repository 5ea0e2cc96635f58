/*
 * Builds the row templates for the two item lists named amenitylist and utilitylist, which the
 * XAML declares. Each row shows a fixed gray check icon beside a gray label bound to the item's
 * "category" value. The two templates differ only in the icon's vertical placement, so a layout
 * change must be made in both.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Helpers;

namespace NRIApp.Rentals.Features.List.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailRentalList : ContentPage
    {
        public DetailRentalList()
        {
            // This must run first because it creates amenitylist and utilitylist; assigning their
            // templates before this would hit unset fields.
            InitializeComponent();

            // The factory runs once per rendered row, so each row gets its own image, label and
            // layout instead of sharing one instance.
            amenitylist.ItemTemplate = new DataTemplate(() =>
            {
                Image selectImage = new Image
                {
                    Source = "CheckedGray.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 14,
                    WidthRequest = 14
                };

                Label titleName = new Label
                {
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = Color.FromRgb(129, 128, 128)
                };

                // The path is resolved against each item's binding context, so an item with no
                // "category" property leaves the label empty rather than failing.
                titleName.SetBinding(Label.TextProperty, "category");

                // A zero top margin with a 10 bottom margin spaces the rows only by the gap below
                // each one.
                StackLayout listViewStackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness
                    {
                        Left = 10,
                        Right = 10,
                        Bottom = 10,
                        Top = 0
                    }
                };

                listViewStackLayout.Children.Add(selectImage);
                listViewStackLayout.Children.Add(titleName);

                // Wrapping the stack in a ContentView gives the template a single root view.
                return new ContentView { Content = listViewStackLayout };
            });

            utilitylist.ItemTemplate = new DataTemplate(() =>
            {
                Image selectImage = new Image
                {
                    Source = "CheckedGray.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 14,
                    WidthRequest = 14
                };

                Label titleName = new Label
                {
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = Color.FromRgb(129, 128, 128)
                };

                titleName.SetBinding(Label.TextProperty, "category");

                StackLayout listViewStackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness
                    {
                        Left = 10,
                        Right = 10,
                        Bottom = 10,
                        Top = 0
                    }
                };

                listViewStackLayout.Children.Add(selectImage);
                listViewStackLayout.Children.Add(titleName);

                return new ContentView { Content = listViewStackLayout };
            });
        }
    }
}
