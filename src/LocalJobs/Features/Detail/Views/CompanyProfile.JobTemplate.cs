/*
 * Builds the item template for a company's job list, one small view tree per job. Each item shows
 * the job role in a fixed-width left column and the salary with its mode stacked on the right,
 * followed by a thin separator line. The template itself holds no data. Text comes from bindings
 * to the "jobrole", "salary" and "salarymode" properties of each item's binding context.
 */
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Detail.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace NRIApp.LocalJobs.Features.Detail.Views
{
    public partial class CompanyProfile : ContentPage
    {
        /// <summary>
        /// Static, so it reads no page state and can be called before the page is built.
        /// </summary>
        private static DataTemplate CreateJobItemTemplate()
        {
            // The factory runs once per materialised item, so no two items share label or layout
            // instances.
            return new DataTemplate(() =>
            {
                var jobRoleLabel = new Label
                {
                    FontSize = 13,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#878787")
                };
                // The path resolves against the item's binding context; if that property is
                // absent, the label stays empty rather than failing.
                jobRoleLabel.SetBinding(Label.TextProperty, "jobrole");
                // Locally set FontSize and TextColor take precedence over any setters in the
                // "FontRegular" style, which only fills in the remaining properties.
                jobRoleLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");

                // The fixed 150 width keeps the salary column aligned from row to row; longer
                // roles wrap inside it.
                var jobRoleLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    WidthRequest = 150
                };
                jobRoleLayout.Children.Add(jobRoleLabel);

                var salaryLabel = new Label
                {
                    FontSize = 13,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    TextColor = Color.FromHex("#08A182")
                };
                salaryLabel.SetBinding(Label.TextProperty, "salary");
                salaryLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");

                var salaryModeLabel = new Label
                {
                    FontSize = 11,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#878787")
                };
                salaryModeLabel.SetBinding(Label.TextProperty, "salarymode");
                salaryModeLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");

                // FillAndExpand lets the salary column take whatever width the role column leaves.
                var salaryLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                salaryLayout.Children.Add(salaryLabel);
                salaryLayout.Children.Add(salaryModeLabel);

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                rowLayout.Children.Add(jobRoleLayout);
                rowLayout.Children.Add(salaryLayout);

                // Sits inside the padded layout, so the line is inset 10 units from both edges.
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
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10)
                };
                itemLayout.Children.Add(rowLayout);
                itemLayout.Children.Add(separator);

                return new ContentView { Content = itemLayout };
            });
        }
    }
}
