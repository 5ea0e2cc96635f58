/*
 * Builds the item template for a video list on the detail page. Each item is a fixed-size tile
 * with a thumbnail and a play icon centred over it. Tapping the tile runs a command from the
 * list's binding context, with the tapped item as its parameter. The thumbnail's converter is
 * looked up in the page's resources first, then in the application's.
 */
using Refit;
using Plugin.Connectivity.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalService.Features.Views.Detail
{
    public partial class LS_Detail : ContentPage
    {
        private DataTemplate CreateVideoTemplate()
        {
            // The factory runs once for each item view the list creates.
            return new DataTemplate(() =>
            {
                var container = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    WidthRequest = 150,
                    HeightRequest = 80
                };

                var tapGesture = new TapGestureRecognizer();
                // The binding source is the element named "vidlist", so the command comes from
                // that list's BindingContext rather than from the item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.videoclickcommand", source: this.FindByName<object>("vidlist")));
                // "." binds to the item itself, so the command receives the tapped video.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                container.GestureRecognizers.Add(tapGesture);

                var videoLayout = new AbsoluteLayout();

                var thumbnail = new Image
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                thumbnail.SetBinding(Image.SourceProperty, new Binding("videoimgurl", converter: FindConverter("Converter")));
                AbsoluteLayout.SetLayoutBounds(thumbnail, new Rectangle(0, 0, 1, 1));
                // With SizeProportional, the 1,1 size fills the layout and the 0,0 position stays
                // absolute.
                AbsoluteLayout.SetLayoutFlags(thumbnail, AbsoluteLayoutFlags.SizeProportional);
                videoLayout.Children.Add(thumbnail);

                var playIcon = new Image
                {
                    Source = "play.png",
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                AbsoluteLayout.SetLayoutBounds(playIcon, new Rectangle(0.5, 0.5, 40, 40));
                // With PositionProportional, 0.5,0.5 centres the icon, while its 40x40 size stays
                // absolute.
                AbsoluteLayout.SetLayoutFlags(playIcon, AbsoluteLayoutFlags.PositionProportional);
                videoLayout.Children.Add(playIcon);

                container.Children.Add(videoLayout);

                return new ContentView { Content = container };
            });
        }

        private IValueConverter FindConverter(string key)
        {
            object value;
            // If page resources hold the key but the value is not a converter, the result is null
            // and application resources are not checked.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
	}
}
