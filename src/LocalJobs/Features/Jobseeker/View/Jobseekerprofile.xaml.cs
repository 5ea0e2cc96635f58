/*
 * Builds the job seeker profile page from a profile record. The constructor loads the XAML layout,
 * gives both list views their row templates, and then binds the page to a JobseekerVM built from
 * that profile. The skills template builds each row in code: a three-cell grid holds the skill,
 * the years of experience, and the rating with an edit icon, and a thin divider sits under it.
 * Tapping the edit icon runs the view model's editskillstap command and passes it that row's item.
 */
using Newtonsoft.Json;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Jobseeker.Models;
using NRIApp.LocalJobs.Features.Jobseeker.ViewModel;
using Refit;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Jobseeker.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Jobseekerprofile : ContentPage
	{
		public Jobseekerprofile (Jobseekers_DATA profile)
		{
			// InitializeComponent must run first so the skillslistview and experiencelistview
			// fields are set before templates are assigned to them.
			InitializeComponent ();
			skillslistview.ItemTemplate = CreateSkillsItemTemplate();
			experiencelistview.ItemTemplate = CreateExperienceItemTemplate();
			// The edit-tap binding in the skills template reads BindingContext.editskillstap
			// through skillslistview, which inherits this view model from the page.
			BindingContext = new JobseekerVM(profile);
		}

		private DataTemplate CreateSkillsItemTemplate()
		{
			// The factory lambda runs for each row the list view creates, so every row gets its
			// own controls and its own tap recognizer.
			return new DataTemplate(() =>
			{
				var skillLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					TextColor = Color.FromHex("#333333")
				};
				skillLabel.SetBinding(Label.TextProperty, "skills");
				// The locally set FontSize below takes precedence over any font size in the
				// "FontRegular" style, so rows always render at 12.
				skillLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
				skillLabel.FontSize = 12;

				var skillLayout = new StackLayout
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				skillLayout.Children.Add(skillLabel);
				Grid.SetRow(skillLayout, 0);
				Grid.SetColumn(skillLayout, 0);
				// The cells take columns 0–2, 3–4 and 5–6, so the skill text gets three of the
				// seven positions and the other two cells get two each.
				Grid.SetColumnSpan(skillLayout, 3);

				var experienceLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Start,
					TextColor = Color.FromHex("#333333")
				};
				experienceLabel.SetBinding(Label.TextProperty, "yearsofexperience");
				experienceLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
				experienceLabel.FontSize = 12;

				var experienceLayout = new StackLayout
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				experienceLayout.Children.Add(experienceLabel);
				Grid.SetRow(experienceLayout, 0);
				Grid.SetColumn(experienceLayout, 3);
				Grid.SetColumnSpan(experienceLayout, 2);

				var ratingLabel = new Label();
				ratingLabel.SetBinding(Label.TextProperty, "rating");
				ratingLabel.FontSize = 12;
				ratingLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
				ratingLabel.VerticalOptions = LayoutOptions.Center;
				ratingLabel.HorizontalOptions = LayoutOptions.Start;
				ratingLabel.TextColor = Color.FromHex("#333333");

				var editImage = new Image
				{
					Source = "NoteBlue01.png",
					HeightRequest = 24,
					WidthRequest = 24,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.End,
					Margin = new Thickness(15, 0, 5, 0)
				};
				var editTap = new TapGestureRecognizer();
				// A row's own binding context is its data item, so the command is reached through
				// the list view's context, the page's view model.
				editTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.editskillstap", source: skillslistview));
				// "." binds the whole row item as the command parameter, telling the command which
				// skill was tapped.
				editTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				editImage.GestureRecognizers.Add(editTap);

				var ratingLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				ratingLayout.Children.Add(ratingLabel);
				// The rating and the edit icon share one horizontal stack, with the icon pushed to
				// the end by its End alignment and its margin.
				ratingLayout.Children.Add(editImage);
				Grid.SetRow(ratingLayout, 0);
				Grid.SetColumn(ratingLayout, 5);
				Grid.SetColumnSpan(ratingLayout, 2);

				var rowGrid = new Grid
				{
					Margin = new Thickness(0, 5, 0, 5)
				};
				rowGrid.Children.Add(skillLayout);
				rowGrid.Children.Add(experienceLayout);
				rowGrid.Children.Add(ratingLayout);

				var rowLayout = new StackLayout
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(8, 8, 5, 8)
				};
				rowLayout.Children.Add(rowGrid);

				// This 1-unit-high box is drawn under each row as its divider line.
				var separator = new BoxView
				{
					BackgroundColor = Color.FromHex("#E7EAEC"),
					HeightRequest = 1,
					VerticalOptions = LayoutOptions.StartAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(0)
				};

				var itemLayout = new StackLayout
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				itemLayout.Children.Add(rowLayout);
				itemLayout.Children.Add(separator);

				return new ContentView
				{
					Content = itemLayout
				};
			});
		}
	}
}
