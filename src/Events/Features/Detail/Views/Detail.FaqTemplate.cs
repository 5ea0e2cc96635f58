/*
 * Builds the row template for the FAQ list and looks up the style and converter it uses. Each row
 * has a coloured heading with a toggle image over a white answer block. Tapping the heading runs a
 * command taken from faqdata's binding context and passes it the row's own item. The item's
 * detailblkvisible value shows or hides the answer. FindResource checks the page's resources
 * first, then the application's.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Events.Features.Detail.Views
{
	public partial class Detail : ContentPage
	{
		private DataTemplate CreateFaqItemTemplate()
		{
			return new DataTemplate(() =>
			{
				var headingTap = new TapGestureRecognizer();
				// The command path goes through faqdata's BindingContext, not the row's, because
				// each row's context is a single FAQ item.
				headingTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Opendetailscommand", source: faqdata));
				// The "." path hands the tapped FAQ item itself to the command as its parameter.
				headingTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				var headingLabel = new Label
				{
					Style = (Style)FindResource("FontRegular"),
					FontSize = 14d,
					HorizontalTextAlignment = TextAlignment.Start,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					TextColor = Color.FromHex("#212121")
				};
				headingLabel.SetBinding(Label.TextProperty, new Binding("Heading"));

				var toggleImage = new Image
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
					HeightRequest = 14d,
					WidthRequest = 14d
				};
				// If no "Converter" resource is found, the cast yields null and the raw image
				// value is bound unconverted.
				toggleImage.SetBinding(Image.SourceProperty, new Binding("image", converter: (IValueConverter)FindResource("Converter")));

				var headingRow = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					BackgroundColor = Color.FromHex("#6DCDC5"),
					Padding = new Thickness(10d),
					Margin = new Thickness(0d, 0d, 0d, 2d)
				};
				headingRow.GestureRecognizers.Add(headingTap);
				headingRow.Children.Add(headingLabel);
				headingRow.Children.Add(toggleImage);

				var contentLabel = new Label
				{
					Style = (Style)FindResource("FontRegular"),
					FontSize = 14d,
					HorizontalTextAlignment = TextAlignment.Start,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					TextColor = Color.FromHex("#818080")
				};
				contentLabel.SetBinding(Label.TextProperty, new Binding("Content"));

				var contentBlock = new StackLayout
				{
					BackgroundColor = Color.White,
					Padding = new Thickness(10d),
					Margin = new Thickness(0d, -4d, 0d, 0d)
				};
				// Changing detailblkvisible on the item expands or collapses this row's answer.
				contentBlock.SetBinding(VisualElement.IsVisibleProperty, new Binding("detailblkvisible"));
				contentBlock.Children.Add(contentLabel);

				var itemLayout = new StackLayout
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				itemLayout.Children.Add(headingRow);
				itemLayout.Children.Add(contentBlock);

				return new ContentView { Content = itemLayout };
			});
		}

		private object FindResource(string key)
		{
			// Page resources are checked first, so a page key shadows an application key of the
			// same name.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			// On a miss the style or converter cast becomes null.
			return null;
		}
	}
}
