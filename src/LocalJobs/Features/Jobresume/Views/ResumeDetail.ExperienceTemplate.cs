/*
 * Builds the row template used to show each work experience entry of a resume on the detail page.
 * Each row puts a fixed icon beside a column made of a year badge with the company name, then the
 * designation, then a description. Those labels are bound to the item's fromyeartext, jobcompany,
 * designation and description properties. Fonts come from GetStyle, which looks first in the
 * page's resources and then in the application's.
 */
using Xamarin.Forms;
using NRIApp.Controls;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using NRIApp.LocalJobs.Features.Jobresume.Views;

namespace NRIApp.LocalJobs.Features.Jobresume.Views
{
    public partial class ResumeDetail : ContentPage
    {

        // Row layout for a single work experience entry of the resume.
        private DataTemplate CreateExperienceTemplate()
        {
            // The factory runs once for each row the consumer creates, so every control below is
            // new per item and binds to that row's BindingContext, which the returned view passes
            // down to its children.
            return new DataTemplate(() =>
            {
                // The icon is a fixed 18 by 18 and pinned to the top start, so it stays level with
                // the first text line when the description wraps onto several lines.
                Image images = new Image
                {
                    Source = "Jobs.png",
                    HeightRequest = 18,
                    WidthRequest = 18,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    BackgroundColor = Color.White
                };

                Label yearLabel = new Label
                {
                    FontSize = 12,
                    Style = GetStyle("FontRegular"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    TextColor = Color.FromHex("#FFFFFF")
                };
                // If the bound item has no fromyeartext property, Xamarin.Forms leaves the text
                // empty instead of throwing, and the same holds for the other bindings.
                yearLabel.SetBinding(Label.TextProperty, new Binding("fromyeartext"));

                // The frame turns the white year text into a rounded blue badge, and its right
                // margin keeps a small gap before the next element.
                Frame yearFrame = new Frame
                {
                    CornerRadius = 4,
                    BackgroundColor = Color.FromHex("#3F6AD8"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(5),
                    Margin = new Thickness(0, 0, 5, 0),
                    Content = yearLabel
                };

                Label companyLabel = new Label
                {
                    FontSize = 12,
                    Style = GetStyle("FontRegular"),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    TextColor = Color.FromHex("#878787")
                };
                companyLabel.SetBinding(Label.TextProperty, new Binding("jobcompany"));

                // The stack is vertical by default, so the year badge sits above the company name,
                // not beside it.
                StackLayout headerLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                headerLayout.Children.Add(yearFrame);
                headerLayout.Children.Add(companyLabel);

                Label designationLabel = new Label
                {
                    FontSize = 14,
                    Style = GetStyle("FontRegular"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                designationLabel.SetBinding(Label.TextProperty, new Binding("designation"));

                Label descriptionLabel = new Label
                {
                    FontSize = 12,
                    Style = GetStyle("FontRegular"),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#878787")
                };
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("description"));

                StackLayout detailLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                detailLayout.Children.Add(headerLayout);
                detailLayout.Children.Add(designationLabel);
                detailLayout.Children.Add(descriptionLabel);

                // Horizontal orientation puts the icon in a left column, while detailLayout's
                // FillAndExpand lets the text take the rest of the width.
                StackLayout rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 10, 0, 10)
                };
                rowLayout.Children.Add(images);
                rowLayout.Children.Add(detailLayout);

                return new ContentView { Content = rowLayout };
            });
        }

        /// <summary>
        /// The page's own resources are checked before the application's, so a page style with the
        /// same key shadows the app-wide one. A missing key, or a value that is not a Style, yields
        /// null, and the label then keeps its default font.
        /// </summary>
        private Style GetStyle(string key)
        {
            object value;
            // Resources can be null on a page that declares none, so it is checked before the
            // lookup.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }

    }
}
