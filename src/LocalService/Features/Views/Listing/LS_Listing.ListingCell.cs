/*
 * Builds the visual cell for one item of the listing page in code, as a ViewCell holding a white
 * card whose parts are bound to the item's properties. CreateListingCell assembles the card from
 * top to bottom: an offer strip, a title, and then a horizontal body. The body holds a details
 * column and two right-hand tiles, only one of which is meant to show. Small factory helpers
 * produce the repeated buttons, icons and labels. Every style lookup goes through GetStyle. Action
 * buttons take their commands from listdata but pass the cell's own item as the parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace NRIApp.LocalService.Features.Views.Listing
{	
	public partial class LS_Listing : ContentPage
	{	

		/// <summary>
		/// Checks the page's own Resources before the application's, so a page-level entry
		/// overrides an app-level one with the same key. It returns null when neither dictionary
		/// has the key or when the stored value is not a Style, because the `as` cast yields null.
		/// Callers assign the result directly, so a missing key leaves that view without a style.
		/// </summary>
		private Style GetStyle(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value as Style;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as Style;
			return null;
		}

		/// <summary>
		/// The visibility path is resolved against the cell's item. The command path is resolved
		/// against listdata, so "BindingContext.Contactcommand" reads Contactcommand from
		/// listdata's BindingContext. The "." parameter hands the item itself to that shared
		/// command, which is how the command knows which listing was tapped.
		/// </summary>
		private Button CreateActionButton(string text, string visibleBinding, string commandPath, bool fixedWidth)
		{
			var button = new Button
			{
				Text = text,
				HeightRequest = 40
			};
			button.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibleBinding));
			button.SetBinding(Button.CommandProperty, new Binding(commandPath, source: listdata));
			button.SetBinding(Button.CommandParameterProperty, new Binding("."));
			// With fixedWidth the button matches the 68-unit thumbnail. Otherwise FillAndExpand
			// lets it span the 80-unit column.
			if (fixedWidth)
				button.WidthRequest = 68;
			button.FontSize = 11;
			button.Margin = new Thickness(0);
			// Locally set values outrank style setters, so this style only contributes properties
			// that this method does not set itself.
			button.Style = GetStyle("FontRobotoBold");
			button.VerticalOptions = LayoutOptions.Start;
			button.HorizontalOptions = LayoutOptions.FillAndExpand;
			button.BorderColor = Color.FromHex("#08A182");
			button.BorderWidth = 1;
			button.BackgroundColor = Color.FromHex("#FFFFFF");
			button.TextColor = Color.FromHex("#08A182");
			return button;
		}

		/// <summary>
		/// Icons are always 16 by 16. Callers pass Center beside single-line info labels and Start
		/// beside the truncating detail labels, so the icon lines up with the first line of text.
		/// </summary>
		private Image CreateIcon(string source, LayoutOptions verticalOptions)
		{
			return new Image
			{
				Source = source,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = verticalOptions,
				HeightRequest = 16,
				WidthRequest = 16
			};
		}

		/// <summary>
		/// Used for the short labels in the rating, miles and timing rows. Callers vary size and
		/// colour; for example, timing1 is 11pt green and timing2 is 10pt grey.
		/// </summary>
		private Label CreateInfoLabel(string textBinding, double fontSize, Color textColor)
		{
			var label = new Label();
			label.SetBinding(Label.TextProperty, new Binding(textBinding));
			label.FontSize = fontSize;
			label.TextColor = textColor;
			label.Style = GetStyle("FontRegular");
			label.HorizontalOptions = LayoutOptions.Start;
			label.VerticalOptions = LayoutOptions.Center;
			return label;
		}

		/// <summary>
		/// TailTruncation together with FillAndExpand cuts long levels or street text at the row
		/// width with an ellipsis. Without it, the text would crowd the image column on the right.
		/// </summary>
		private Label CreateDetailLabel(string textBinding)
		{
			var label = new Label();
			label.SetBinding(Label.TextProperty, new Binding(textBinding));
			label.LineBreakMode = LineBreakMode.TailTruncation;
			label.FontSize = 12;
			label.Style = GetStyle("FontRegular");
			label.TextColor = Color.FromHex("#878787");
			label.HorizontalOptions = LayoutOptions.FillAndExpand;
			label.VerticalOptions = LayoutOptions.Start;
			return label;
		}

		private object CreateListingCell()
		{
			// One shared colour for secondary text. It is the same value the detail labels use.
			var grey = Color.FromHex("#878787");

			// Offer strip
			var offerLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};
			// When isofferavail is false the strip is hidden, and a hidden child takes no space in
			// a StackLayout, so the title moves to the top of the card.
			offerLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("isofferavail"));
			offerLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
			offerLayout.Padding = new Thickness(10, 5, 10, 5);
			offerLayout.BackgroundColor = Color.FromHex("#F3F1F1");
			offerLayout.Children.Add(CreateIcon("offer.png", LayoutOptions.Center));
			var offerTitle = new Label();
			offerTitle.SetBinding(Label.TextProperty, new Binding("offertitle"));
			offerTitle.FontSize = 12;
			offerTitle.TextColor = Color.FromHex("#45A455");
			offerTitle.Style = GetStyle("FontRegular");
			offerTitle.HorizontalOptions = LayoutOptions.Start;
			offerTitle.VerticalOptions = LayoutOptions.Center;
			offerLayout.Children.Add(offerTitle);

			// Title
			var titleLabel = new Label();
			titleLabel.SetBinding(Label.TextProperty, new Binding("title"));
			titleLabel.Style = GetStyle("FontRegular");
			titleLabel.FontSize = 14;
			titleLabel.TextColor = Color.FromHex("#212121");
			titleLabel.Margin = new Thickness(0, 0, 0, 5);

			// Rating row
			var ratingFrame = new Frame
			{
				BackgroundColor = Color.FromHex("#45A455"),
				HasShadow = false,
				CornerRadius = 2,
				Padding = new Thickness(5, 3, 5, 3)
			};
			// Only the numeric badge depends on isratingavail. The star image and the reviews
			// label stay visible either way.
			ratingFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("isratingavail"));
			var ratingLabel = new Label();
			ratingLabel.SetBinding(Label.TextProperty, new Binding("rating"));
			ratingLabel.FontSize = 10;
			ratingLabel.Style = GetStyle("FontRegular");
			ratingLabel.TextColor = Color.FromHex("#FFFFFF");
			ratingLabel.HorizontalOptions = LayoutOptions.Start;
			ratingLabel.VerticalOptions = LayoutOptions.Center;
			ratingFrame.Content = ratingLabel;

			var starLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			var starImage = new Image();
			starImage.SetBinding(Image.SourceProperty, new Binding("starimg"));
			starImage.HorizontalOptions = LayoutOptions.Start;
			starImage.VerticalOptions = LayoutOptions.Center;
			// Only the height is fixed, so the width follows the bound image's proportions.
			starImage.HeightRequest = 10;
			starLayout.Children.Add(starImage);

			var ratingLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Start
			};
			ratingLayout.Children.Add(ratingFrame);
			ratingLayout.Children.Add(starLayout);
			ratingLayout.Children.Add(CreateInfoLabel("reviews", 11, grey));

			// Levels row
			var levelsLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			levelsLayout.Children.Add(CreateIcon("LsServiceIcon.png", LayoutOptions.Start));
			levelsLayout.Children.Add(CreateDetailLabel("levels"));

			// Street row
			var streetLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			streetLayout.Children.Add(CreateIcon("placeholder.png", LayoutOptions.Start));
			streetLayout.Children.Add(CreateDetailLabel("streetname"));

			// Miles row
			var milesLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Start
			};
			milesLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ismilesavail"));
			milesLayout.Children.Add(CreateIcon("MilesIcon.png", LayoutOptions.Center));
			milesLayout.Children.Add(CreateInfoLabel("totalmiles", 10, grey));

			// Timing row
			var timingLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Start
			};
			timingLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("timingavail"));
			timingLayout.Children.Add(CreateIcon("clock.png", LayoutOptions.Center));
			var timing1lbl = CreateInfoLabel("timing1", 11, Color.FromHex("#32CD32"));
			// Each timing label has its own flag, so any combination of the three can show. The
			// row's timingavail flag hides the clock icon and all three labels together.
			timing1lbl.SetBinding(VisualElement.IsVisibleProperty, new Binding("timing1avail"));
			timingLayout.Children.Add(timing1lbl);
			var timing2lbl = CreateInfoLabel("timing2", 10, grey);
			timing2lbl.SetBinding(VisualElement.IsVisibleProperty, new Binding("timing2avail"));
			timingLayout.Children.Add(timing2lbl);
			var timing3lbl = CreateInfoLabel("timing3", 10, Color.FromHex("#FF6161"));
			timing3lbl.SetBinding(VisualElement.IsVisibleProperty, new Binding("timing3avail"));
			timingLayout.Children.Add(timing3lbl);

			// Other timing row
			var otherTimingLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Start
			};
			// A separate row with its own clock icon, controlled independently of the timing row
			// above.
			otherTimingLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("timingavailother"));
			otherTimingLayout.Children.Add(CreateIcon("clock.png", LayoutOptions.Center));
			otherTimingLayout.Children.Add(CreateInfoLabel("timingother", 11, grey));

			// The order in which rows are added here is the top-to-bottom order on screen.
			var detailsLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.StartAndExpand
			};
			detailsLayout.Children.Add(ratingLayout);
			detailsLayout.Children.Add(levelsLayout);
			detailsLayout.Children.Add(streetLayout);
			detailsLayout.Children.Add(milesLayout);
			detailsLayout.Children.Add(timingLayout);
			detailsLayout.Children.Add(otherTimingLayout);

			// Thumbnail with actions
			var imageLayout = new StackLayout();
			// The thumbnail tile and the initials tile sit in the same slot. Which one appears
			// depends only on the item's ImgVisible and NoimgVisible values.
			imageLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ImgVisible"));
			imageLayout.VerticalOptions = LayoutOptions.Start;
			imageLayout.HorizontalOptions = LayoutOptions.EndAndExpand;
			// The 80-unit width leaves a margin around the 68-unit image. EndAndExpand pushes the
			// tile to the right edge of the body row.
			imageLayout.WidthRequest = 80;
			var thumbImage = new Image();
			thumbImage.SetBinding(Image.SourceProperty, new Binding("thumbimgurl"));
			thumbImage.WidthRequest = 68;
			thumbImage.HeightRequest = 68;
			thumbImage.Margin = new Thickness(0, 0, 0, 4);
			// AspectFill crops the picture to fill the 68 by 68 square without distortion.
			thumbImage.Aspect = Aspect.AspectFill;
			thumbImage.VerticalOptions = LayoutOptions.Start;
			thumbImage.HorizontalOptions = LayoutOptions.FillAndExpand;
			imageLayout.Children.Add(thumbImage);
			// Call appears when Isvirtualno is true and Contact when Novirtualno is true, and each
			// is bound to a different command. Each tile builds its own pair of buttons because a
			// view can belong to only one parent.
			imageLayout.Children.Add(CreateActionButton("Call", "Isvirtualno", "BindingContext.Contactcommand", true));
			imageLayout.Children.Add(CreateActionButton("Contact", "Novirtualno", "BindingContext.Contactrespcommand", false));

			// Initials tile with actions
			var noImageLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start
			};
			noImageLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("NoimgVisible"));
			noImageLayout.HorizontalOptions = LayoutOptions.EndAndExpand;
			noImageLayout.WidthRequest = 80;
			// A coloured 68 by 68 square matches the thumbnail's size. Its 4-unit top margin
			// balances the thumbnail's 4-unit bottom margin.
			var initialsLayout = new StackLayout
			{
				BackgroundColor = Color.FromHex("#33A2D9"),
				HeightRequest = 68,
				WidthRequest = 68,
				Margin = new Thickness(0, 4, 0, 0),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			var initialsLabel = new Label();
			// Shows the nobizimg text at 40pt, centred in the square, in place of a picture.
			initialsLabel.SetBinding(Label.TextProperty, new Binding("nobizimg"));
			initialsLabel.FontSize = 40;
			initialsLabel.TextColor = Color.FromHex("#FFFFFF");
			initialsLabel.Style = GetStyle("FontRegular");
			initialsLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
			initialsLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
			initialsLayout.Children.Add(initialsLabel);
			noImageLayout.Children.Add(initialsLayout);
			noImageLayout.Children.Add(CreateActionButton("Call", "Isvirtualno", "BindingContext.Contactcommand", true));
			noImageLayout.Children.Add(CreateActionButton("Contact", "Novirtualno", "BindingContext.Contactrespcommand", false));

			var bodyLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// The details column comes first so it sits on the left. Whichever tile is visible
			// then takes the right side.
			bodyLayout.Children.Add(detailsLayout);
			bodyLayout.Children.Add(imageLayout);
			bodyLayout.Children.Add(noImageLayout);

			var cardLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			cardLayout.Children.Add(offerLayout);
			cardLayout.Children.Add(titleLabel);
			cardLayout.Children.Add(bodyLayout);

			// The 10-unit padding and 4-unit corner radius give the card its inset look against
			// the page.
			var cardFrame = new Frame
			{
				BackgroundColor = Color.White,
				CornerRadius = 4,
				Padding = new Thickness(10),
				Content = cardLayout
			};

			// The outer padding of 5 at the sides and 10 at the bottom creates the gap between
			// consecutive cards.
			var rootLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(5, 0, 5, 10)
			};
			rootLayout.Children.Add(cardFrame);

			// Every call builds a fresh tree of views, so each cell gets its own instances rather
			// than shared ones.
			return new ViewCell
			{
				View = rootLayout
			};
		}
	}
}
