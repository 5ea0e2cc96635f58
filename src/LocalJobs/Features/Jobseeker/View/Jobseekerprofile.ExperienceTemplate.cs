/*
 * Builds, in code, the row template for each work-experience entry in a list, plus a helper that
 * looks up named styles. Each row shows three labels bound to the entry's company, designation and
 * start-month fields, and an edit icon. Tapping the icon runs a command taken from the experience
 * list view's binding context and passes it the row's entry. The experiencelistview field is read
 * each time a row is created, so it must already be set when the list starts creating rows. Styles
 * are looked up on the page first and then on the application.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Jobseeker.ViewModel;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
namespace NRIApp.LocalJobs.Features.Jobseeker.View
{
    public partial class Jobseekerprofile : ContentPage
    {
        private DataTemplate CreateExperienceItemTemplate()
        {
            // The factory runs once for every row the list creates, so each entry gets its own
            // labels, icon and tap handler rather than sharing controls.
            return new DataTemplate(() =>
            {
                var companyLabel = new Label
                {
                    Style = GetResourceStyle("FontBold"),
                    FontSize = 12,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#212121")
                };
                companyLabel.SetBinding(Label.TextProperty, "jobcompany");

                var designationLabel = new Label
                {
                    Style = GetResourceStyle("FontRegular"),
                    FontSize = 12,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.FromHex("#878787")
                };
                designationLabel.SetBinding(Label.TextProperty, "designation");

                var fromMonthLabel = new Label
                {
                    Style = GetResourceStyle("FontRegular"),
                    FontSize = 12,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#878787")
                };
                fromMonthLabel.SetBinding(Label.TextProperty, "frmmonthname");

                var detailsLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                detailsLayout.Children.Add(companyLabel);
                detailsLayout.Children.Add(designationLabel);
                detailsLayout.Children.Add(fromMonthLabel);

                var editTap = new TapGestureRecognizer();
                // A row's BindingContext is its own entry, so the edit command is reached through
                // the list view's BindingContext, which is the page-level context, and not through
                // the entry.
                editTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.editexperiencetap", source: experiencelistview));
                // The "." path binds the whole entry, so the command receives the item that was
                // tapped.
                editTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var editImage = new Image
                {
                    Source = "NoteBlue01.png",
                    HeightRequest = 24,
                    WidthRequest = 24,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                editImage.GestureRecognizers.Add(editTap);

                var rowLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(15, 5, 15, 15)
                };
                // The details stack expands to take the spare width, which pushes the end-aligned
                // edit icon to the right edge.
                rowLayout.Children.Add(detailsLayout);
                rowLayout.Children.Add(editImage);

                // A one-unit-high line drawn under each row as a separator.
                var divider = new BoxView
                {
                    BackgroundColor = Color.FromHex("#E7EAEC"),
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0)
                };

                var outerLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outerLayout.Children.Add(rowLayout);
                outerLayout.Children.Add(divider);

                return new ContentView { Content = outerLayout };
            });
        }

        /// <summary>
        /// A page-level style overrides an application style with the same key. If neither
        /// dictionary holds the key, the application indexer throws, and a value that is not a
        /// Style makes the cast throw.
        /// </summary>
        private Style GetResourceStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
                return (Style)pageValue;
            return (Style)Application.Current.Resources[key];
        }
    }
}
