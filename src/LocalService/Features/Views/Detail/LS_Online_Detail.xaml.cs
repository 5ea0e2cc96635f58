/*
 * Builds, in code, the item template for the page's timings list, where each item becomes a white
 * card with a date and time, seat and availability text, a price and a "Book now" button. The
 * constructor loads the XAML and then sets a DataTemplate that calls LoadTimingTemplate to build
 * each card. Text bindings read properties of the list item. The tap on the date-time row and the
 * button instead reach commands on the list's own BindingContext, passing the item as the
 * parameter. Styles come through FindStyle, which checks the page's resources before the
 * application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalService.Features.Views.Detail
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LS_Online_Detail : ContentPage
    {
		public LS_Online_Detail ()
		{
			InitializeComponent ();
			// This must follow InitializeComponent, because listtimings is only assigned while the
			// XAML loads and is null before that.
			listtimings.ItemTemplate = new DataTemplate(LoadTimingTemplate);
		}

		/// <summary>
		/// Looks in the page's own resource dictionary first and falls back to the application
		/// dictionary. The key therefore has to exist in one of them, and the stored value must be
		/// a Style or the cast throws.
		/// </summary>
		private Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var pageValue))
				return (Style)pageValue;
			return (Style)Application.Current.Resources[key];
		}

		/// <summary>
		/// Each call builds a fresh view tree, so no control is shared between the items the
		/// template produces.
		/// </summary>
		private object LoadTimingTemplate()
		{
			var timingTap = new TapGestureRecognizer();
			// The source is listtimings, so the path resolves against the list's BindingContext
			// rather than the item. The item itself need not expose PopupContentTap.
			timingTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PopupContentTap", source: listtimings));
			// The path "." passes the whole bound item as the command parameter, so the command
			// knows which timing was tapped.
			timingTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

			var dateLabel = new Label
			{
				FontSize = 12,
				Style = FindStyle("FontRegular"),
				TextColor = Color.FromHex("#212121"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start
			};
			// Plain string paths like this one resolve against the list item, here reading
			// classdate.
			dateLabel.SetBinding(Label.TextProperty, "classdate");

			var timeLabel = new Label
			{
				FontSize = 12,
				Style = FindStyle("FontRegular"),
				TextColor = Color.FromHex("#212121"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start
			};
			timeLabel.SetBinding(Label.TextProperty, "classtime");

			var arrowImage = new Image
			{
				Source = "downarrowGrey.png",
				HeightRequest = 14,
				WidthRequest = 14,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Start
			};

			var timingRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// Only this date-time row carries the tap, so taps on the seats row, the price or the
			// button do not fire PopupContentTap.
			timingRow.GestureRecognizers.Add(timingTap);
			timingRow.Children.Add(dateLabel);
			timingRow.Children.Add(timeLabel);
			timingRow.Children.Add(arrowImage);

			var remainingLabel = new Label
			{
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 12,
				TextColor = Color.FromHex("#878787"),
				Style = FindStyle("FontRegular"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start
			};
			remainingLabel.SetBinding(Label.TextProperty, "classremainingsize");

			var availabilityLabel = new Label
			{
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 12,
				TextColor = Color.FromHex("#EA445B"),
				Style = FindStyle("FontBold"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			};
			availabilityLabel.SetBinding(Label.TextProperty, "classavailtext");

			var seatsRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			seatsRow.Children.Add(remainingLabel);
			seatsRow.Children.Add(availabilityLabel);

			var timingDetails = new StackLayout
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(10, 0, 0, 0)
			};
			timingDetails.Children.Add(timingRow);
			timingDetails.Children.Add(seatsRow);

			var headerRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(10)
			};
			headerRow.Children.Add(timingDetails);

			// A one-unit-high line that divides the timing details above from the price and
			// booking row below.
			var separator = new BoxView
			{
				BackgroundColor = Color.FromHex("#E7EAEC"),
				HeightRequest = 1,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0)
			};

			var priceCaption = new Label
			{
				Text = "Price",
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 12,
				TextColor = Color.FromHex("#878787"),
				Style = FindStyle("FontRegular"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			};

			// The negative top margin of -2 pulls the amount up toward the "Price" caption. The
			// bound text is shown as given, with no formatting.
			var amountLabel = new Label
			{
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 16,
				TextColor = Color.FromHex("#08A182"),
				Style = FindStyle("FontBold"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, -2, 0, 0)
			};
			amountLabel.SetBinding(Label.TextProperty, "amount");

			var priceStack = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.StartAndExpand
			};
			priceStack.Children.Add(priceCaption);
			priceStack.Children.Add(amountLabel);

			var bookButton = new Button
			{
				Text = "Book now",
				FontSize = 11,
				Margin = new Thickness(0),
				Style = FindStyle("FontBold"),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				BorderColor = Color.FromHex("#F89406"),
				BorderWidth = 1,
				BackgroundColor = Color.FromHex("#F89406"),
				TextColor = Color.FromHex("#FFFFFF")
			};
			// This uses the same pattern as the tap: the booking command comes from the list's
			// context, and the item is the parameter.
			bookButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.Booklistbatchcommand", source: listtimings));
			bookButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

			var buttonStack = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.End,
				Orientation = StackOrientation.Horizontal
			};
			buttonStack.Children.Add(bookButton);

			var bookingRow = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(15, 3, 10, 8)
			};
			bookingRow.Children.Add(priceStack);
			bookingRow.Children.Add(buttonStack);

			var footer = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			footer.Children.Add(separator);
			footer.Children.Add(bookingRow);

			var cardLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			cardLayout.Children.Add(headerRow);
			cardLayout.Children.Add(footer);

			// The negative top margin of -3 tightens the gap left by the card above, while the
			// 5-unit side and bottom margins keep cards apart.
			var cardFrame = new Frame
			{
				BackgroundColor = Color.White,
				CornerRadius = 4,
				Padding = new Thickness(0),
				Margin = new Thickness(5, -3, 5, 5),
				Content = cardLayout
			};

			// The frame is returned wrapped in a ContentView, which serves as the root that the
			// DataTemplate hands to the list.
			return new ContentView { Content = cardFrame };
		}
	}
}
