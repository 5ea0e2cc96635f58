/*
 * Builds the row template for a list of favourite tech-job or training items and looks up the
 * named styles it uses. Each row binds its labels to the item's title, mode and modulename
 * properties and stacks them inside a white rounded card. Three tap recognizers send the row's
 * item to commands taken from the binding context of listtechjobsdata: one for the whole row, one
 * for the trash icon and one for the mail icon. GetStyle looks in page resources first, then
 * application resources.
 */
using Xamarin.Forms;

using NRIApp.Helpers;
using NRIApp.USHome.Views;
using Refractored.XamForms.PullToRefresh;
using Xamarin.Forms.Extended;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace NRIApp.USHome.Views
{
	public partial class Favorites : ContentPage
	{

		/// <summary>
		/// The factory lambda runs once for each row it builds, so every row gets its own labels,
		/// images and tap recognizers.
		/// </summary>
		private DataTemplate CreateTechJobTemplate()
		{
			return new DataTemplate(() =>
			{
				var detailTap = new TapGestureRecognizer();
				// Inside a row the binding context is the list item, so the command is resolved
				// against listtechjobsdata's BindingContext instead. The path then names a
				// property on that object rather than on the item.
				detailTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetotrainingdetail", source: listtechjobsdata));
				// The "." path passes the whole bound item as the command parameter, not a single
				// property of it.
				detailTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				var titleLabel = new Label
				{
					Style = GetStyle("FontRegular"),
					FontSize = 14,
					TextColor = Color.FromRgb(33, 33, 33),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.Start
				};
				titleLabel.SetBinding(Label.TextProperty, new Binding("title"));

				var modeLabel = new Label
				{
					LineBreakMode = LineBreakMode.TailTruncation,
					FontSize = 12,
					Style = GetStyle("FontRegular"),
					TextColor = Color.FromRgb(135, 135, 135),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.Start
				};
				modeLabel.SetBinding(Label.TextProperty, new Binding("mode"));

				var modeRow = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Children =
					{
						new Image
						{
							// The same icon is shown on every row whatever the bound mode text
							// says.
							Source = ImageSource.FromFile("inclass.png"),
							HorizontalOptions = LayoutOptions.Start,
							VerticalOptions = LayoutOptions.Start,
							HeightRequest = 16,
							WidthRequest = 16
						},
						modeLabel
					}
				};

				var moduleLabel = new Label
				{
					LineBreakMode = LineBreakMode.TailTruncation,
					FontSize = 12,
					Style = GetStyle("FontRegular"),
					TextColor = Color.FromRgb(135, 135, 135),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.Start
				};
				moduleLabel.SetBinding(Label.TextProperty, new Binding("modulename"));

				var deleteTap = new TapGestureRecognizer();
				// Like the row tap, the delete command comes from listtechjobsdata's context and
				// gets the row's item.
				deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetotrainingdelete", source: listtechjobsdata));
				deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				var deleteImage = new Image
				{
					Source = ImageSource.FromFile("Trash.png"),
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.End,
					HeightRequest = 24,
					WidthRequest = 24,
					Margin = new Thickness(0, 0, 15, 0)
				};
				// The recognizer is attached to the trash image only, so only taps on that 24 by
				// 24 icon target the delete command.
				deleteImage.GestureRecognizers.Add(deleteTap);

				var contactTap = new TapGestureRecognizer();
				// Same pattern as the delete tap, but it targets the response-form command and is
				// attached to the mail icon.
				contactTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetotrainingrespform", source: listtechjobsdata));
				contactTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				var contactImage = new Image
				{
					Source = ImageSource.FromFile("contactmail.png"),
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.End,
					HeightRequest = 24,
					WidthRequest = 24
				};
				contactImage.GestureRecognizers.Add(contactTap);

				var moduleRow = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(0, 0, 0, 10),
					Children =
					{
						new Image
						{
							Source = ImageSource.FromFile("TechJobIcon.png"),
							HorizontalOptions = LayoutOptions.Start,
							VerticalOptions = LayoutOptions.Start,
							HeightRequest = 16,
							WidthRequest = 16
						},
						moduleLabel,
						deleteImage,
						contactImage
					}
				};

				var details = new StackLayout
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(10, 5, 10, 0),
					Children = { titleLabel, modeRow, moduleRow }
				};

				var card = new Frame
				{
					CornerRadius = 4,
					Padding = new Thickness(0),
					BackgroundColor = Color.White,
					Content = new StackLayout
					{
						Children = { details }
					}
				};

				var container = new StackLayout
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(0, 0, 0, 10),
					Children = { card }
				};
				// The detail tap sits on the outer container, which encloses the whole card
				// including the two icons.
				container.GestureRecognizers.Add(detailTap);

				// The container is wrapped in a ContentView, which is what the template hands back
				// to the list.
				return new ContentView { Content = container };
			});
		}

		/// <summary>
		/// Returns null when the key is missing, so the label then falls back to default styling.
		/// </summary>
		private Style GetStyle(string key)
		{
			object value;
			// Page resources are checked first, so a page-level style overrides an application
			// style with the same key. A value under the key that is not a Style also comes back
			// as null, because of the "as" cast.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value as Style;
			// Application.Current and its Resources are null-checked before use, so the lookup
			// simply fails rather than throwing when either is missing.
			if (Xamarin.Forms.Application.Current != null && Xamarin.Forms.Application.Current.Resources != null
				&& Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out value))
				return value as Style;
			return null;
		}
	}
}
