/*
 * Builds the detail page for a local-service listing. The constructor may toggle the navigation
 * bar from a status string, then creates a DetailPageViewModel and binds it. The save control
 * stays hidden until the view model raises AllOk, which shows save and hides the title and status
 * image. If setup throws, the catch block repeats the same view-model wiring without the
 * navigation-bar and edit-flag steps. Helpers build checked-item templates whose styles are
 * resolved from page resources, then application resources. Other handlers pop this modal page or
 * drop an LS_Landing page from the stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.ViewModels.Account;
using NRIApp.Model.CommonModels;
using NRIApp.Features.Views.Common;
using Analytics;
using NRIApp.Features.Views.LocalService;
namespace NRIApp.LocalService.Features.Views.Detail
{
    public partial class LS_Detail : ContentPage
    {
        /// <summary>
        /// Assigned in both constructor paths and used as the BindingContext, so it lives as long
        /// as the page.
        /// </summary>
        DetailPageViewModel _viewModel;

        public LS_Detail(List<Attributes> attirbulist, string vendroid, AttributeValues attributelist, string title, bool isEditPost = false, string typeCategory = "", string editUrl = "", string Sellstatus="",string TabType="",bool IsEdit = true,string VendorId="")
        {
            try
            {
                // Only "0" hides the navigation bar and only "1" shows it. An empty or any other
                // value leaves the default.
                if (!string.IsNullOrEmpty(Sellstatus))
                {
                    if (Sellstatus == "0")
                    {
                        NavigationPage.SetHasNavigationBar(this, false);
                    }
                    else if (Sellstatus == "1")
                    {
                        NavigationPage.SetHasNavigationBar(this, true);
                    }

                }

                InitializeComponent();

                // The flag is only ever set to true here, so passing false leaves any earlier
                // value of MainPage.SetEditPostFlag unchanged.
                if(isEditPost == true)
                    MainPage.SetEditPostFlag = true;

                _viewModel = new DetailPageViewModel(attirbulist, vendroid, attributelist, title, isEditPost, typeCategory, editUrl,TabType, IsEdit, VendorId);
                DetailTitle.IsVisible = true;
                // Only StatusImg depends on this test. It is shown when either value is empty; for
                // example, typeCategory "x" with editUrl "" still shows it. Otherwise it keeps its
                // XAML visibility.
                if(typeCategory=="" || editUrl=="")
                StatusImg.IsVisible = true;
                saveDetail.IsVisible = false;
                // Subscribed before the view model becomes the BindingContext, so the visibility
                // swap runs whenever AllOk fires.
                _viewModel.AllOk += async (a, b) =>
                {
                    saveDetail.IsVisible = true;
                    StatusImg.IsVisible = false;
                    DetailTitle.IsVisible = false;

                };
                BindingContext = _viewModel;

                


            }
            catch
            {
                // The fallback repeats the visibility setup and creates a fresh view model with
                // the same arguments, so the page still binds after a failure in the try block.
                DetailTitle.IsVisible = true;
                if (typeCategory == "" || editUrl == "")
                    StatusImg.IsVisible = true;
                saveDetail.IsVisible = false;
                _viewModel = new DetailPageViewModel(attirbulist, vendroid, attributelist, title, isEditPost, typeCategory, editUrl, TabType, IsEdit, VendorId);
                _viewModel.AllOk += async (a, b) =>
                {
                    saveDetail.IsVisible = true;
                    StatusImg.IsVisible = false;
                    DetailTitle.IsVisible = false;

                };
                BindingContext = _viewModel;
            }
        }

        private void ReloadPage()
        {
            try
            {
                // Matches by exact type, so subclasses of LS_Landing are skipped, and removes only
                // the first match. Any exception is sent to crash analytics.
                var pageToRemove = this.Navigation.NavigationStack.FirstOrDefault(p => p.GetType() == typeof(LS_Landing));
                if (pageToRemove != null)
                    Navigation.RemovePage(pageToRemove);
            }
            catch (Exception ex)
            {
                AnalyticsHelper.SendCrashes("OPLP.Features.Views.Detail.DetailPage.ReloadPage", "Exception", ex.ToString(), Xamarin.Insights.Severity.Error);
            }

        }

        private async void iconBack_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The pop is queued on the main thread and runs without animation. This catch
                // covers only the queuing, because the awaited pop runs later inside the lambda.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopModalAsync(false);
                });
            }
            catch (Exception ex)
            {
                AnalyticsHelper.SendCrashes("OPLP.Features.Views.Detail.DetailPage.iconBack_Tapped", "Exception", ex.ToString(), Xamarin.Insights.Severity.Error);
            }

        }

        // Item template listing a checked value, bound to the item itself.
        private DataTemplate CreateSelectedValueTemplate()
        {
            return new DataTemplate(() => BuildCheckedItem(".", true));
        }

        // Item template listing a checked option, bound to the item itself.
        private DataTemplate CreateSelectedOptionTemplate()
        {
            return new DataTemplate(() => BuildCheckedItem(".", true));
        }

        // Item template listing a checked tag, bound to the item's "tag" property.
        private DataTemplate CreateTagTemplate()
        {
            return new DataTemplate(() => BuildCheckedItem("tag", false));
        }

        /// <summary>
        /// Builds a horizontal row with a 14x14 gray check image and a label bound to bindingPath,
        /// where "." binds to the item itself. With zeroSpacing the container padding and margin
        /// and the row margin are cleared. The row keeps its 5-unit bottom padding either way.
        /// </summary>
        private View BuildCheckedItem(string bindingPath, bool zeroSpacing)
        {
            var container = new ContentView();
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 5)
            };
            if (zeroSpacing)
            {
                container.Padding = new Thickness(0);
                container.Margin = new Thickness(0);
                row.Margin = new Thickness(0);
            }

            var checkImage = new Image
            {
                Source = ImageSource.FromFile("CheckedGray.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 14,
                WidthRequest = 14
            };
            row.Children.Add(checkImage);

            var textLabel = new Label();
            textLabel.SetBinding(Label.TextProperty, bindingPath);
            // The style may be null. The font size, alignment and color set afterwards override
            // whatever the style supplies.
            textLabel.Style = FindStyle("FontRegular");
            textLabel.FontSize = 12;
            textLabel.HorizontalTextAlignment = TextAlignment.Start;
            textLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            textLabel.VerticalOptions = LayoutOptions.Start;
            textLabel.TextColor = Color.FromHex("#818080");
            row.Children.Add(textLabel);

            container.Content = row;
            return container;
        }

        /// <summary>
        /// Page resources are checked first, then application resources. If the page has the key
        /// but its value is not a Style, the result is null and the application is not consulted. A
        /// missing key in both places also gives null.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }

}
