/*
 * Builds, in code, the card shown for each resume in the page's list: a bold role line, icon rows
 * for name, experience, city, education and industry, an 80-unit photo, a sideways-scrolling
 * skills line, and a footer of action buttons. Text and visibility bind to properties of the row's
 * own data item. Button commands instead bind through the named list element, so they reach that
 * element's binding context, and each button hands the row item to its command. Styles and the
 * photo converter come from FindResource, which checks page resources before application
 * resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Jobresume.Views
{
	public partial class Resumelistings : ContentPage
	{

		// Item template of the resume list: one card per resume.
		ViewCell CreateResumeCell ()
		{
			// Serves only as the binding source for the button commands, so their
			// "BindingContext.…" paths resolve against the list element's context rather than
			// against the resume item of the row.
			var resumeList = this.FindByName<Element> ("JobsresumeListview");

			var roleLabel = new Label {
				Style = (Style)FindResource ("FontBold"),
				FontSize = 14,
				TextColor = Color.FromHex ("#212121"),
				Margin = new Thickness (0, 0, 0, 5)
			};
			// Like every path in this cell, "Rolename" is resolved against the row's data item.
			roleLabel.SetBinding (Label.TextProperty, "Rolename");

			var nameLabel = new Label {
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 12,
				Style = (Style)FindResource ("FontRegular"),
				TextColor = Color.FromHex ("#08A182"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			nameLabel.SetBinding (Label.TextProperty, "Name");

			var nameRow = CreateDetailRow ("ItJobs.png", nameLabel);

			var experienceRow = CreateDetailRow ("Briefcase.png", CreateDetailLabel ("Experience"));
			// Each optional row is hidden through its own flag on the item, so empty fields can
			// drop out of the card instead of leaving a blank line.
			experienceRow.SetBinding (IsVisibleProperty, "experiencevisible");

			// The city row has no visibility binding and so stays in the card for every item.
			var cityRow = CreateDetailRow ("placeholder.png", CreateDetailLabel ("City"));

			var educationRow = CreateDetailRow ("book.png", CreateDetailLabel ("Education"));
			educationRow.SetBinding (IsVisibleProperty, "educationvisible");

			var detailsStack = new StackLayout {
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.StartAndExpand
			};
			detailsStack.Children.Add (nameRow);
			detailsStack.Children.Add (experienceRow);
			detailsStack.Children.Add (cityRow);
			detailsStack.Children.Add (educationRow);

			var photoImage = new Image {
				Aspect = Aspect.Fill,
				WidthRequest = 80,
				HeightRequest = 80,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// The raw "Photo" value passes through the resource keyed "Converter" before it
			// becomes an image source; if that key is found nowhere, the cast yields null and the
			// binding runs without a converter.
			photoImage.SetBinding (Image.SourceProperty, new Binding ("Photo", converter: (IValueConverter)FindResource ("Converter")));

			// CornerRadius 40 is half of the 80×80 size, so the frame's outline is a circle, and
			// zero padding lets the image fill it.
			var photoFrame = new Frame {
				WidthRequest = 80,
				HeightRequest = 80,
				CornerRadius = 40,
				BackgroundColor = Color.FromHex ("#E0E0E0"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness (0),
				Content = photoImage
			};

			// Width 82 leaves one unit on each side of the 80-unit photo frame.
			var photoStack = new StackLayout {
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				WidthRequest = 82
			};
			photoStack.Children.Add (photoFrame);

			// The details column takes the spare width while the photo column is pushed to the
			// end, placing the photo at the right of the name and detail rows.
			var summaryRow = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			summaryRow.Children.Add (detailsStack);
			summaryRow.Children.Add (photoStack);

			var industryRow = CreateDetailRow ("ApartmentList.png", CreateDetailLabel ("Industry"));
			industryRow.SetBinding (IsVisibleProperty, "industryvisible");

			var skillsLabel = CreateDetailLabel ("Skills");
			// Centring replaces the Start alignment set by CreateDetailLabel so the text lines up
			// with the 22-unit tag icon.
			skillsLabel.VerticalOptions = LayoutOptions.Center;

			var skillsInner = new StackLayout {
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (10, 5, 10, 5)
			};
			skillsInner.Children.Add (skillsLabel);

			var skillsStack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Start,
				Padding = new Thickness (0, 5, 0, 5)
			};
			skillsStack.Children.Add (skillsInner);

			// Wrapping the skills in a horizontal ScrollView lets a long skills line scroll
			// sideways instead of widening the card.
			var skillsScroll = new ScrollView {
				Orientation = ScrollOrientation.Horizontal,
				Padding = new Thickness (0),
				Content = skillsStack
			};

			var skillsRow = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Padding = new Thickness (0, 0, 0, 0)
			};
			skillsRow.SetBinding (IsVisibleProperty, "skillsvisible");
			skillsRow.Children.Add (new Image {
				Source = "Tag.png",
				HeightRequest = 22,
				WidthRequest = 22,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.Start
			});
			skillsRow.Children.Add (skillsScroll);

			var contentStack = new StackLayout {
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (10)
			};
			contentStack.Children.Add (roleLabel);
			contentStack.Children.Add (summaryRow);
			contentStack.Children.Add (industryRow);
			contentStack.Children.Add (skillsRow);

			// Each button names a command property on the list's context; View Profile and
			// Download CV can be hidden per item, while Preview has no visibility binding.
			var viewProfileButton = CreateActionButton ("View Profile", "BindingContext.viewprofilecmd", resumeList,
				Color.FromHex ("#E6E6E6"), Color.FromHex ("#FFFFFF"), Color.FromHex ("#333333"));
			viewProfileButton.SetBinding (IsVisibleProperty, "profilevisible");

			var previewButton = CreateActionButton ("Preview", "BindingContext.previewcmd", resumeList,
				Color.FromHex ("#F89406"), Color.FromHex ("#F89406"), Color.FromHex ("#FFFFFF"));

			var downloadButton = CreateActionButton ("Download CV", "BindingContext.Taptodownload", resumeList,
				Color.FromHex ("#E30045"), Color.FromHex ("#E30045"), Color.FromHex ("#FFFFFF"));
			downloadButton.SetBinding (IsVisibleProperty, "downloadvisible");

			var buttonStack = new StackLayout {
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			buttonStack.Children.Add (viewProfileButton);
			buttonStack.Children.Add (previewButton);
			buttonStack.Children.Add (downloadButton);

			var buttonRow = new StackLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.End,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (15, 3, 10, 8)
			};
			buttonRow.Children.Add (buttonStack);

			var footerStack = new StackLayout {
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// A one-unit-high BoxView acts as the divider line between the card body and the
			// button row.
			footerStack.Children.Add (new BoxView {
				BackgroundColor = Color.FromHex ("#E7EAEC"),
				HeightRequest = 1,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0)
			});
			footerStack.Children.Add (buttonRow);

			var cardStack = new StackLayout {
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			cardStack.Children.Add (contentStack);
			cardStack.Children.Add (footerStack);

			var cardFrame = new Frame {
				BackgroundColor = Color.White,
				CornerRadius = 4,
				Padding = new Thickness (0),
				Content = cardStack
			};

			var rootStack = new StackLayout {
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0, 0, 0, 5)
			};
			rootStack.Children.Add (cardFrame);

			// Each call builds a fresh view tree, so no controls are shared between cells.
			return new ViewCell { View = rootStack };
		}

		/// <summary>
		/// Returns a horizontal row of a fixed 22×22 icon followed by the given label; callers bind
		/// visibility on the returned row, not on the label.
		/// </summary>
		StackLayout CreateDetailRow (string icon, Label label)
		{
			var row = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			row.Children.Add (new Image {
				Source = icon,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 22,
				WidthRequest = 22
			});
			row.Children.Add (label);
			return row;
		}

		/// <summary>
		/// Makes the standard 12-point detail label, bound to the given property path and truncated
		/// at the tail when the text runs past the row width.
		/// </summary>
		Label CreateDetailLabel (string path)
		{
			var label = new Label {
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 12,
				Style = (Style)FindResource ("FontRegular"),
				TextColor = Color.FromHex ("#333333"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			label.SetBinding (Label.TextProperty, path);
			return label;
		}

		Button CreateActionButton (string text, string commandPath, object commandSource, Color borderColor, Color backgroundColor, Color textColor)
		{
			var button = new Button {
				Text = text,
				FontSize = 11,
				Margin = new Thickness (0),
				Style = (Style)FindResource ("FontRegular"),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				BorderColor = borderColor,
				BorderWidth = 1,
				BackgroundColor = backgroundColor,
				TextColor = textColor
			};
			// The command path is read from commandSource, not from the row item, so a single
			// command on the list's context serves every cell.
			button.SetBinding (Button.CommandProperty, new Binding (commandPath, source: commandSource));
			// Binding to "." passes the row's whole binding context, so the command receives the
			// resume item whose button was tapped.
			button.SetBinding (Button.CommandParameterProperty, new Binding ("."));
			return button;
		}

		/// <summary>
		/// Page resources are searched first, so a page entry wins over an application entry with
		/// the same key; a key missing from both returns null.
		/// </summary>
		object FindResource (string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue (key, out value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			return null;
		}
	}
}
