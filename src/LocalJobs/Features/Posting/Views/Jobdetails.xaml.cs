/*
 * Builds the job-details posting page: once the XAML loads, the constructor attaches code-built
 * item templates to two lists and then sets a JobPostingVM as binding context. Each salary-mode
 * row is a tappable cell that shows the item's checkimage and salmode values, and tapping it runs
 * the view model's TapSelectsalmode command with that row's item. Row styles come from page
 * resources, falling back to application resources.
 */
using NRIApp.LocalJobs.Features.Posting.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Posting.Views
{
    public partial class Jobdetails : ContentPage
    {
        public Jobdetails()
        {
            // This must run first, because listajxcity and salmodetype only exist once the XAML
            // has been loaded.
            InitializeComponent();
            listajxcity.ItemTemplate = CreateCityItemTemplate();
            // DataTemplate calls CreateSalmodeCell once for each cell it creates, so every row
            // gets its own views and its own gesture.
            salmodetype.ItemTemplate = new DataTemplate(CreateSalmodeCell);
            // This is set after the templates are in place, and the rows reach this view model
            // through the list.
            BindingContext = new JobPostingVM();
        }

        /// <summary>Loads the page's XAML with the hand-kept loader of Jobdetails.xaml.g.cs.</summary>
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }

        private ViewCell CreateSalmodeCell()
        {
            var tapGesture = new TapGestureRecognizer();
            // The cell's own binding context is the row item, so the command path is resolved
            // against salmodetype, whose BindingContext is the page's view model.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.TapSelectsalmode", source: salmodetype));
            // "." passes the whole row item as the command parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var checkImage = new Image
            {
                HeightRequest = 20,
                WidthRequest = 20,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            checkImage.SetBinding(Image.SourceProperty, "checkimage");

            var salmodeLabel = new Label
            {
                Style = FindStyle("FontRegular"),
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.FromHex("#212121")
            };
            salmodeLabel.SetBinding(Label.TextProperty, "salmode");

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(2)
            };
            row.Children.Add(checkImage);
            row.Children.Add(salmodeLabel);

            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var container = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(10, 5, 10, 10)
            };
            // The tap is attached to the container, so tapping the image, the label or the
            // surrounding padding all fire it.
            container.GestureRecognizers.Add(tapGesture);
            container.Children.Add(row);
            container.Children.Add(separator);

            var frame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HasShadow = false,
                Content = container
            };

            return new ViewCell { View = frame };
        }

        private Style FindStyle(string key)
        {
            object value;
            // A page-level entry wins over an application-level one with the same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // A key that holds something other than a Style also yields null through the as casts,
            // and the label's Style is then set to null.
            return null;
        }
    }
}
