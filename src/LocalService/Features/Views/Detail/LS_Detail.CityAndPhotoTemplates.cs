/*
 * Builds, in code, the view trees that LS_Detail's data templates produce: city rows with a check
 * icon and a bound city name, and tappable photo thumbnails. Each template class keeps a
 * parentValues array of ancestor objects, and its LoadDataTemplate passes that array to the shared
 * FindResource lookup to get styles and converters. PhotoTemplate also reads its root page to find
 * the element named "photolist", so root must be set before its LoadDataTemplate runs.
 * ExtraItemTemplate only declares its fields here.
 */
namespace NRIApp.LocalService.Features.Views.Detail
{
    using Xamarin.Forms;

    public partial class LS_Detail : ContentPage
    {
        /// <summary>
        /// Checks each parent in array order and returns the value from the first VisualElement
        /// whose Resources holds the key, so nearer entries win. If none match, it falls back to
        /// Application.Current.Resources, and returns null when the key is absent, parentValues is
        /// null, or there is no current application. Entries that are not VisualElements are
        /// skipped.
        /// </summary>
        private static object FindResource(object[] parentValues, string key)
        {
            if (parentValues != null)
            {
                foreach (var parent in parentValues)
                {
                    var element = parent as global::Xamarin.Forms.VisualElement;
                    object value;
                    if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                        return value;
                }
            }
            object appValue;
            if (global::Xamarin.Forms.Application.Current != null && global::Xamarin.Forms.Application.Current.Resources != null && global::Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out appValue))
                return appValue;
            return null;
        }

        private sealed partial class CityTemplate
        {
            /// <summary>
            /// Ancestor objects searched in order by FindResource; null makes the lookup go
            /// straight to application resources.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each call creates a fresh ContentView, so every item gets its own controls; the text
            /// binds to the item's "city" property.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var img = new global::Xamarin.Forms.Image();
                var cityLabel = new global::Xamarin.Forms.Label();
                var rowLayout = new global::Xamarin.Forms.StackLayout();
                var cellRoot = new global::Xamarin.Forms.ContentView();
                rowLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                // Thickness is left, top, right, bottom, so only 5 units of bottom padding
                // separate consecutive rows.
                rowLayout.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 5));
                rowLayout.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0));
                // The icon is a fixed image file, not bound to the item, so every city row shows
                // the same mark.
                img.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("CheckedGray.png"));
                img.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                img.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                img.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 14d);
                img.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 14d);
                rowLayout.Children.Add(img);
                cityLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "city");
                // A missing "FontRegular" resource casts null and leaves the default style; a
                // resource of another type would throw InvalidCastException here.
                cityLabel.Style = (global::Xamarin.Forms.Style)FindResource(parentValues, "FontRegular");
                cityLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, 12d);
                cityLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Start);
                // StartAndExpand lets the label take the row width left after the 14 by 14 icon.
                cityLabel.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
                cityLabel.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                // Color takes red, green, blue and alpha in the 0 to 1 range; alpha 1 makes the
                // text fully opaque.
                cityLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, new global::Xamarin.Forms.Color(0.5058823823928833, 0.501960813999176, 0.501960813999176, 1d));
                rowLayout.Children.Add(cityLabel);
                cellRoot.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, rowLayout);
                return cellRoot;
            }
        }
        /// <summary>
        /// Builds a row with the same layout, icon, binding and styling as CityTemplate, so a
        /// visual change to city rows must be made in both classes.
        /// </summary>
        private sealed class OtherCityTemplate
        {
            /// <summary>
            /// Not read by this template's LoadDataTemplate.
            /// </summary>
            internal LS_Detail root;
            internal object[] parentValues;
            public OtherCityTemplate()
            {
            }

            internal object LoadDataTemplate()
            {
                var img = new global::Xamarin.Forms.Image();
                var cityLabel = new global::Xamarin.Forms.Label();
                var rowLayout = new global::Xamarin.Forms.StackLayout();
                var cellRoot = new global::Xamarin.Forms.ContentView();
                rowLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                rowLayout.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 5));
                rowLayout.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0));
                img.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("CheckedGray.png"));
                img.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                img.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                img.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 14d);
                img.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 14d);
                rowLayout.Children.Add(img);
                cityLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "city");
                cityLabel.Style = (global::Xamarin.Forms.Style)FindResource(parentValues, "FontRegular");
                cityLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, 12d);
                cityLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Start);
                cityLabel.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
                cityLabel.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                cityLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, new global::Xamarin.Forms.Color(0.5058823823928833, 0.501960813999176, 0.501960813999176, 1d));
                rowLayout.Children.Add(cityLabel);
                cellRoot.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, rowLayout);
                return cellRoot;
            }
        }
        /// <summary>
        /// Produces a fixed 150 by 80 tappable cell showing one photo's thumbnail.
        /// </summary>
        private sealed class PhotoTemplate
        {
            /// <summary>
            /// Must be set before LoadDataTemplate, since that method calls root.FindByName and a
            /// null root throws NullReferenceException.
            /// </summary>
            internal LS_Detail root;
            internal object[] parentValues;
            public PhotoTemplate()
            {
            }

            internal object LoadDataTemplate()
            {
                var photoLayout = new global::Xamarin.Forms.StackLayout();
                var tapGesture = new global::Xamarin.Forms.TapGestureRecognizer();
                var img = new global::Xamarin.Forms.Image();
                var cellRoot = new global::Xamarin.Forms.ContentView();
                photoLayout.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
                photoLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
                photoLayout.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 150d);
                photoLayout.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 80d);
                // Looked up by name on each load, so every cell binds to the same named element.
                var photolistView = root.FindByName<object>("photolist");
                // The command path starts at the photolist element's BindingContext, not the
                // cell's item, so every photo cell shares one command from the page-level context.
                tapGesture.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandProperty, new global::Xamarin.Forms.Binding("BindingContext.photoclickcommand", source: photolistView));
                // The "." path passes the whole bound item as the parameter, so the command knows
                // which photo was tapped.
                tapGesture.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandParameterProperty, new global::Xamarin.Forms.Binding("."));
                photoLayout.GestureRecognizers.Add(tapGesture);
                // When "Converter" is not found, the cast yields null and the binding passes
                // thumburl through unconverted.
                var converter = (global::Xamarin.Forms.IValueConverter)FindResource(parentValues, "Converter");
                img.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding("thumburl", converter: converter));
                img.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                img.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                // AspectFill scales the image to cover its bounds and clips overflow instead of
                // leaving empty bands.
                img.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFill);
                photoLayout.Children.Add(img);
                cellRoot.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, photoLayout);
                return cellRoot;
            }
        }
        private sealed partial class ExtraItemTemplate
        {
            /// <summary>
            /// Kept alongside parentValues so this template can reach the page and its resources in
            /// the same way as the other templates.
            /// </summary>
            internal LS_Detail root;
            internal object[] parentValues;
            public ExtraItemTemplate()
            {
            }
        }
    }
}
