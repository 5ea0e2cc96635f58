/*
 * Builds one skill rating row for the ResumeDetail page in code, binding visibility, text and ten
 * rating image sources to named properties of whatever item becomes its binding context.
 * CreateSkillRatingView assembles nested StackLayouts from the top down. It uses
 * CreateTemplateIcon for fixed icons and CreateTemplateLabel for every label. CreateTemplateLabel
 * applies the shared TemplateTextColor and a "FontRegular" style that FindTemplateStyle looks up
 * first in page resources and then in application resources.
 */
using Newtonsoft.Json;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Jobresume.ViewModels;
using Refit;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Jobresume.Views
{
    public partial class ResumeDetail : ContentPage
    {
        /// <summary>
        /// Shared by every label CreateTemplateLabel creates, so changing it recolors all text in
        /// the row at once.
        /// </summary>
        private static readonly Color TemplateTextColor = Color.FromHex("#212121");

        /// <summary>
        /// Builds one skill rating row (skills, years of experience, stars) with no binding context
        /// of its own; every binding resolves against the item it is given when used as a template.
        /// </summary>
        private View CreateSkillRatingView()
        {
            // Outermost layout, holding the info row, the rating row and the separator in that
            // vertical order.
            var container = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
                BackgroundColor = Color.White,
                Margin = new Thickness(0)
            };

            var infoRow = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 5)
            };

            var skillsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            // Bindings use property names as plain strings, so renaming a property on the bound
            // item gives no compile error and the binding simply no longer matches.
            skillsLayout.SetBinding(VisualElement.IsVisibleProperty, "empskillsvisble");
            skillsLayout.Children.Add(CreateTemplateIcon("Employee.png"));
            var skillsLabel = CreateTemplateLabel(12);
            skillsLabel.SetBinding(Label.TextProperty, "skills");
            // Keeps a long skills list on one line, ending in an ellipsis rather than wrapping and
            // pushing the experience group aside.
            skillsLabel.LineBreakMode = LineBreakMode.TailTruncation;
            skillsLabel.HorizontalOptions = LayoutOptions.Start;
            skillsLabel.VerticalOptions = LayoutOptions.Start;
            skillsLayout.Children.Add(skillsLabel);
            infoRow.Children.Add(skillsLayout);

            // The 5-unit left margin is the only gap between the skills group and the experience
            // group in the same horizontal row.
            var experienceLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(5, 0, 0, 0)
            };
            experienceLayout.SetBinding(VisualElement.IsVisibleProperty, "yoevisible");
            experienceLayout.Children.Add(CreateTemplateIcon("Briefcase.png"));
            var experienceLabel = CreateTemplateLabel(12);
            experienceLabel.SetBinding(Label.TextProperty, "yearsofexperience");
            experienceLabel.LineBreakMode = LineBreakMode.TailTruncation;
            experienceLabel.HorizontalOptions = LayoutOptions.Start;
            experienceLabel.VerticalOptions = LayoutOptions.Start;
            experienceLayout.Children.Add(experienceLabel);
            infoRow.Children.Add(experienceLayout);

            container.Children.Add(infoRow);

            var ratingRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var ratingBlock = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };

            var ratingIcons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Each image binds to its own numbered property, so index 3 binds to "rating3"; the
            // bound item supplies every image source, and the view itself never counts stars.
            for (int index = 1; index <= 10; index++)
            {
                var ratingImage = new Image
                {
                    HeightRequest = 24,
                    WidthRequest = 24,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    Margin = index == 1 ? new Thickness(0, 0, 0, 0) : new Thickness(-6, 0, 0, 0)
                };
                ratingImage.SetBinding(Image.SourceProperty, "rating" + index);
                ratingIcons.Children.Add(ratingImage);
            }
            ratingBlock.Children.Add(ratingIcons);

            var ratingCaption = CreateTemplateLabel(10);
            // This caption is fixed text and is never bound, so it reads the same for every item.
            ratingCaption.Text = "Rating out of 10";
            ratingCaption.VerticalOptions = LayoutOptions.Start;
            ratingCaption.HorizontalOptions = LayoutOptions.FillAndExpand;
            ratingBlock.Children.Add(ratingCaption);

            ratingRow.Children.Add(ratingBlock);

            var ratingLabel = CreateTemplateLabel(12);
            // Shows the bound "rating" value to the right of the image strip and its caption.
            ratingLabel.SetBinding(Label.TextProperty, "rating");
            ratingLabel.VerticalOptions = LayoutOptions.Start;
            ratingLabel.HorizontalOptions = LayoutOptions.Start;
            ratingRow.Children.Add(ratingLabel);

            container.Children.Add(ratingRow);

            // The 1-unit separator's -5 top and bottom margins pull it into the space of the rows
            // around it.
            container.Children.Add(new BoxView
            {
                BackgroundColor = Color.FromHex("#E7EAEC"),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, -5, 0, -5)
            });

            // The container is wrapped in a ContentView before it is returned, so callers receive
            // a single View whose content is the whole row.
            return new ContentView { Content = container };
        }

        private static Image CreateTemplateIcon(string source)
        {
            return new Image
            {
                Source = ImageSource.FromFile(source),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 20,
                WidthRequest = 20
            };
        }

        /// <summary>
        /// Font size is the only per-call setting; 12 is used for data labels and 10 for the
        /// caption.
        /// </summary>
        private Label CreateTemplateLabel(double fontSize)
        {
            return new Label
            {
                FontSize = fontSize,
                Style = FindTemplateStyle("FontRegular"),
                TextColor = TemplateTextColor
            };
        }

        private Style FindTemplateStyle(string key)
        {
            object value;
            // Page resources are checked first; if the page holds the key with a value that is not
            // a Style, the cast yields null and application resources are not consulted.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // When neither dictionary has the key, the label's Style is set to null.
            return null;
        }
    }
}
