/*
 * Builds the item template for a banner list: each item is a 140-high image in a fixed-size padded
 * stack, and tapping the image runs a command from the list's binding context with the item as
 * parameter. The image source is the item's imgurl2, passed through a converter looked up by key
 * in page resources, then application resources.
 */
using System;
using NRIApp;
using NRIApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Events.Features.Listing.Views {
    public partial class Listing : ContentPage {
        private DataTemplate CreateBannerTemplate()
        {
            return new DataTemplate(() =>
            {
                var tap = new TapGestureRecognizer();
                // Binding through lslist makes the command resolve against the list's
                // BindingContext rather than the item's.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Getbannerdetailpage", source: lslist));
                // Path "." passes the whole bound item as the parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var image = new Image
                {
                    Aspect = Aspect.AspectFill,
                    HeightRequest = 140d
                };
                // If no converter is found, this gets null and imgurl2 binds unconverted.
                image.SetBinding(Image.SourceProperty, new Binding("imgurl2", converter: FindConverter("Converter")));
                image.GestureRecognizers.Add(tap);

                var stack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0d, 8d, 0d, 0d),
                    Margin = new Thickness(0d, 0d, 8d, 0d),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 150d,
                    WidthRequest = 300d
                };
                stack.Children.Add(image);

                return new ContentView { Content = stack };
            });
        }

        private IValueConverter FindConverter(string key)
        {
            object value;
            // Page resources win over an application entry with the same key; a page entry that
            // isn't an IValueConverter returns null without trying the application.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
    }
}
