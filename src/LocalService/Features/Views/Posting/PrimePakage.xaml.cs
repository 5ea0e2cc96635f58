/*
 * Shows a package page built from one LS_PRIME_BY_GUID_DATA value: its title becomes the page
 * title and a PrimePakageVM built from it becomes the binding context. Both lists get item
 * templates built in code rather than in XAML. Each template looks up its font style in the page
 * resources first, then in the application resources. A tap on a business row runs the view
 * model's RefreshItemsCommand and passes that row's item as the parameter.
 */
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.Services;
using NRIApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Refractored.XamForms.PullToRefresh;


namespace NRIApp.LocalService.Features.Views.Posting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrimePakage : ContentPage
    {
        public PrimePakage(LS_PRIME_BY_GUID_DATA lpbg)
        {
            // Must run first, because it creates the listbizdata and listdesc controls that the
            // next lines use.
            InitializeComponent();
            Title = lpbg.title;
            listbizdata.ItemTemplate = CreateBusinessTemplate();
            listdesc.ItemTemplate = CreateDescriptionTemplate();
            // The view model is set last, after the templates, so its list items are drawn with
            // the custom cells.
            BindingContext = new ViewModels.PrimePakageVM(lpbg);
        }

        /// <summary>
        /// Returns null when the key is missing from both dictionaries or holds something that is
        /// not a Style; a label with a null Style keeps its default look.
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

        private DataTemplate CreateDescriptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var descLabel = new Label
                {
                    Style = FindStyle("FontRegular"),
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                // The path is read against each row's own item, so the row shows that item's Desc.
                descLabel.SetBinding(Label.TextProperty, ".Desc");

                var descStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(15),
                    BackgroundColor = Color.White
                };
                descStack.Children.Add(descLabel);

                // The negative top margin pulls the divider 5 units up into the bottom padding of
                // the text block.
                var separator = new BoxView
                {
                    BackgroundColor = Color.FromHex("#E7EAEC"),
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, -5, 0, 0)
                };

                var outerStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outerStack.Children.Add(descStack);
                outerStack.Children.Add(separator);

                return new ViewCell { View = outerStack };
            });
        }

        private DataTemplate CreateBusinessTemplate()
        {
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // A cell's context is its row item, so the command is found through the list's
                // context, the view model, rather than through the item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RefreshItemsCommand", source: listbizdata));
                // "." passes the whole row item as the parameter, not one of its properties.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var nameLabel = new Label
                {
                    Style = FindStyle("FontBold"),
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#03A497")
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");

                var stateImage = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 14,
                    WidthRequest = 14
                };
                stateImage.SetBinding(Image.SourceProperty, "StateIcon");

                var rowStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(10)
                };
                // The gesture sits on the padded row, so a tap anywhere inside the frame triggers
                // it, but the 5-unit gap above the frame does not.
                rowStack.GestureRecognizers.Add(tapGesture);
                rowStack.Children.Add(nameLabel);
                rowStack.Children.Add(stateImage);

                // Zero padding leaves the row's inner padding of 10 as the only inset inside the
                // rounded frame.
                var rowFrame = new Frame
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 4,
                    HasShadow = false,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0, 5, 0, 0),
                    Content = rowStack
                };

                return new ViewCell { View = rowFrame };
            });
        }
    }
}
