/*
 * Builds the visual template for one check-list entry: a 14-unit gray check icon followed by a
 * gray 12-point label bound to the item itself. The same row is wrapped three ways: a ViewCell
 * around a borderless Frame, a plain ContentView for use outside a list, or a ViewCell holding the
 * row directly. Each builder returns object, which matches the Func<object> factory that a
 * Xamarin.Forms DataTemplate accepts. FindStyle lets page resources override application-wide
 * styles.
 */
using NRIApp.Helpers;
using Refractored.XamForms.PullToRefresh;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Detail.Views{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareDetail : global::Xamarin.Forms.ContentPage
    {
        private object LoadFramedCheckItemCell ()
        {
            // Start alignment keeps the icon at the left edge, and CenterAndExpand centres it
            // vertically against a label that may wrap.
            var checkImage = new Image
            {
                Source = ImageSource.FromFile ("CheckedGray.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 14.0,
                WidthRequest = 14.0
            };

            var itemLabel = new Label ();
            // The "." path binds Text to the whole binding context, so each list element itself
            // supplies the text rather than one of its properties.
            itemLabel.SetBinding (Label.TextProperty, ".");
            // A locally set FontSize takes precedence over any font size in the style's setters,
            // whichever of the two is assigned first.
            itemLabel.FontSize = 12.0;
            itemLabel.Style = FindStyle ("FontRegular");
            itemLabel.HorizontalTextAlignment = TextAlignment.Start;
            itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            itemLabel.VerticalOptions = LayoutOptions.Start;
            itemLabel.TextColor = new Color (0.5058823823928833, 0.501960813999176, 0.501960813999176, 1.0);

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness (0.0, 0.0, 0.0, 5.0)
            };
            row.Children.Add (checkImage);
            row.Children.Add (itemLabel);

            // Zero margin, zero padding and no shadow make the Frame add no visible border or
            // spacing around the row.
            var frame = new Frame
            {
                Margin = new Thickness (0.0),
                Padding = new Thickness (0.0),
                HasShadow = false,
                Content = row
            };

            return new ViewCell { View = frame };
        }

        private object LoadCheckItemView ()
        {
            var checkImage = new Image
            {
                Source = ImageSource.FromFile ("CheckedGray.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 14.0,
                WidthRequest = 14.0
            };

            var itemLabel = new Label ();
            itemLabel.SetBinding (Label.TextProperty, ".");
            itemLabel.Style = FindStyle ("FontRegular");
            itemLabel.FontSize = 12.0;
            itemLabel.HorizontalTextAlignment = TextAlignment.Start;
            itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            itemLabel.VerticalOptions = LayoutOptions.Start;
            itemLabel.TextColor = new Color (0.5058823823928833, 0.501960813999176, 0.501960813999176, 1.0);

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness (0.0, 0.0, 0.0, 5.0),
                Margin = new Thickness (0.0)
            };
            row.Children.Add (checkImage);
            row.Children.Add (itemLabel);

            // A ContentView is not a Cell, so this variant suits placement inside an ordinary
            // layout rather than as a ListView or TableView row.
            return new ContentView
            {
                Padding = new Thickness (0.0),
                Margin = new Thickness (0.0),
                Content = row
            };
        }

        private object LoadCheckItemCell ()
        {
            var checkImage = new Image
            {
                Source = ImageSource.FromFile ("CheckedGray.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 14.0,
                WidthRequest = 14.0
            };

            var itemLabel = new Label ();
            itemLabel.SetBinding (Label.TextProperty, ".");
            itemLabel.FontSize = 12.0;
            itemLabel.Style = FindStyle ("FontRegular");
            itemLabel.HorizontalTextAlignment = TextAlignment.Start;
            itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            itemLabel.VerticalOptions = LayoutOptions.Start;
            itemLabel.TextColor = new Color (0.5058823823928833, 0.501960813999176, 0.501960813999176, 1.0);

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness (0.0, 0.0, 0.0, 5.0),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            row.Children.Add (checkImage);
            row.Children.Add (itemLabel);

            return new ViewCell { View = row };
        }

        private Style FindStyle (string key)
        {
            object value;
            // Page-level resources are searched first, so a style defined on this page replaces an
            // application style with the same key.
            if (Resources.TryGetValue (key, out value))
            {
                return (Style)value;
            }
            // If the key is absent here as well, the indexer throws rather than returning null,
            // and a resource that is not a Style fails the cast.
            return (Style)Application.Current.Resources [key];
        }
    }
}
