/*
 * Builds, in code, the view for one artist item: a grey circular frame holding an image bound to
 * "imageurl" through a converter resource, set above a small label bound to "artist", stacked in
 * an 80-wide column and wrapped in a ContentView. Resources are looked up on the owning Detail
 * page first, then on the application.
 */
using System;
using NRIApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Events.Features.Detail.Views
{
public partial class Detail : ContentPage
	{
		private sealed class ArtistDataTemplate
		{
			internal object[] parentValues;
			/// <summary>
			/// Page whose Resources are searched first; when null, only application resources are
			/// used.
			/// </summary>
			internal Detail root;

			internal object LoadDataTemplate()
			{
				var image = new Image();
				// If neither dictionary holds "Converter", the cast yields null and the binding
				// runs without a converter.
				image.SetBinding(Image.SourceProperty, new Binding("imageurl", converter: (IValueConverter)FindResource("Converter")));
				image.HorizontalOptions = LayoutOptions.CenterAndExpand;
				image.VerticalOptions = LayoutOptions.Center;
				image.Aspect = Aspect.Fill;

				// A corner radius of 25 is half the 50x50 size, which makes the frame a circle.
				var frame = new Frame
				{
					BackgroundColor = Color.FromHex("#AAAAAA"),
					WidthRequest = 50d,
					HasShadow = false,
					HeightRequest = 50d,
					CornerRadius = 25f,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Padding = new Thickness(0d),
					Content = image
				};

				var artistLabel = new Label();
				artistLabel.SetBinding(Label.TextProperty, new Binding("artist"));
				artistLabel.Style = (Style)FindResource("FontRegular");
				artistLabel.TextColor = Color.Black;
				artistLabel.FontSize = 11d;
				artistLabel.VerticalOptions = LayoutOptions.Start;
				artistLabel.HorizontalOptions = LayoutOptions.Center;
				artistLabel.VerticalTextAlignment = TextAlignment.Center;

				var stack = new StackLayout
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					WidthRequest = 80d
				};
				stack.Children.Add(frame);
				stack.Children.Add(artistLabel);

				return new ContentView { Content = stack };
			}

			private object FindResource(string key)
			{
				object value;
				if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value))
					return value;
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
					return value;
				// The key is absent from both dictionaries; callers cast this null without
				// checking.
				return null;
			}
		}

		private sealed partial class ItemDataTemplate
		{
			internal object[] parentValues;
			internal Detail root;
		}
	}
}
