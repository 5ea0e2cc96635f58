/*
 * Builds, in code, the row templates for two lists on this page: one of cities and one of
 * day-count options with a check image. The constructor loads the XAML and then gives each list a
 * template factory, so rows are built on demand. Each row has a tap gesture whose command is found
 * on the list's BindingContext, while the tapped row's own item is sent as the parameter. Row text
 * and the check image come from bindings to item properties, and the day-count label takes a named
 * style looked up in page or application resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Plugin.Share.Abstractions;
using Plugin.Share;
using NRIApp.LocalJobs.Features.Posting.ViewModels;

namespace NRIApp.LocalJobs.Features.Posting.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class additionalcities : ContentPage
    {
        public additionalcities()
        {
            // Must run before the template assignments, because listdata and perdaycostlist are
            // created by the loaded XAML.
            InitializeComponent();
            // DataTemplate is given the factory method rather than a built view, so a fresh row is
            // made for each item shown.
            listdata.ItemTemplate = new DataTemplate(LoadCityItemTemplate);
            perdaycostlist.ItemTemplate = new DataTemplate(LoadDayCountItemTemplate);
        }

        private object LoadCityItemTemplate()
        {
            var tapGesture = new TapGestureRecognizer();
            // A row's BindingContext is its item, so the command is reached through the list's
            // BindingContext instead. A plain CityListcommand path would be looked up on the item.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CityListcommand", source: listdata));
            // The "." path passes the whole tapped item to the command, not just its fullcity
            // text.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var cityLabel = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#212121"),
                Margin = new Thickness(0, 0, 0, 5)
            };
            cityLabel.SetBinding(Label.TextProperty, new Binding("fullcity"));

            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var itemLayout = new StackLayout
            {
                Padding = new Thickness(10, 5, 10, 5),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            itemLayout.Children.Add(cityLabel);
            itemLayout.Children.Add(separator);

            var rowLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#F8F8F8")
            };
            // The gesture sits on the outer layout, so taps on the padding and the separator also
            // fire the command.
            rowLayout.GestureRecognizers.Add(tapGesture);
            rowLayout.Children.Add(itemLayout);

            return new ContentView { Content = rowLayout };
        }

        private object LoadDayCountItemTemplate()
        {
            var tapGesture = new TapGestureRecognizer();
            // Uses the same pattern as the city rows: the command comes from perdaycostlist's
            // BindingContext and the item is the parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectcostdaycnt", source: perdaycostlist));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var checkImage = new Image
            {
                HeightRequest = 20,
                WidthRequest = 20,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            // The item supplies the image source, so the checked or unchecked look follows
            // whatever checkimage the view model sets on each item.
            checkImage.SetBinding(Image.SourceProperty, new Binding("checkimage"));

            // FindStyle runs every time a row is built. If no FontRegular style is found, Style is
            // null and the label keeps only the size and colour set here.
            var dayCountLabel = new Label
            {
                Style = FindStyle("FontRegular"),
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.FromHex("#212121")
            };
            dayCountLabel.SetBinding(Label.TextProperty, new Binding("daycount"));

            var optionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(2)
            };
            optionLayout.Children.Add(checkImage);
            optionLayout.Children.Add(dayCountLabel);

            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var itemLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(10, 5, 10, 10)
            };
            // The tap is on itemLayout, so the option row and its separator are both tappable.
            itemLayout.GestureRecognizers.Add(tapGesture);
            itemLayout.Children.Add(optionLayout);
            itemLayout.Children.Add(separator);

            var itemFrame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HasShadow = false,
                Content = itemLayout
            };

            var cellLayout = new StackLayout();
            cellLayout.Children.Add(itemFrame);

            return new ViewCell { View = cellLayout };
        }

        private Style FindStyle(string key)
        {
            object value;
            // Page resources are checked first, so a page-level entry under the same key shadows
            // an application-level one.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            // Falls back to application resources, with null checks for a missing application or
            // dictionary.
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // Reached when neither dictionary has the key. A value under the key that is not a
            // Style also gives null through the as cast.
            return null;
        }
    }
}
