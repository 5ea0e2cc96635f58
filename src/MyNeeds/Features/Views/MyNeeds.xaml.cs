/*
 * Builds the My Needs page in code, with no XAML. InitializeComponent makes six vertical ad lists
 * and stacks them into five sections. The Local Services section holds two of the lists. Each
 * section has a tappable header, its lists and a notice for when there are no ads. Every
 * visibility, item source, command and image is bound by path to the MyNeedsViewModel that the
 * constructor sets as BindingContext.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Acr.UserDialogs;
using NRIApp.Helpers;
using NRIApp.MyNeeds.Features.Models;
using NRIApp.MyNeeds.Features.ViewModels;
using Plugin.Connectivity;
using Refit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.MyNeeds.Features.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyNeeds : ContentPage
    {
        /// <summary>
        /// Kept as fields so the name scope can register the two Local Services lists.
        /// </summary>
        private HVScrollGridView myneedLSpartiallist, myneedLSlist, myneedRMlist, myneedRTlist, myneedDClist, myneedJobslist;

        public MyNeeds()
        {
            InitializeComponent();
            Title = "My Needs";
            BindingContext = new MyNeedsViewModel();
        }

        /// <summary>The Local Services partial ad card; its taps find the lists by name through the page.</summary>
        private sealed partial class LocalServicesPartialItemTemplate
        {
            internal MyNeeds root;
            private object[] parentValues => new object[] { root };
        }

        /// <summary>The Local Services ad card, which the ads of the other areas take too.</summary>
        private class LocalServicesItemTemplate
        {
            internal MyNeeds root;
            /// <summary>
            /// DataTemplate calls this for each card, so every card gets a new NeedListItemTemplate
            /// built around the page.
            /// </summary>
            internal object LoadDataTemplate() => new NeedListItemTemplate(root).LoadDataTemplate();
        }

        /// <summary>
        /// These subclasses add nothing, so the other four areas reuse the Local Services card.
        /// </summary>
        private sealed class RoommatesItemTemplate : LocalServicesItemTemplate { }
        private sealed class RentalsItemTemplate : LocalServicesItemTemplate { }
        private sealed class DaycareItemTemplate : LocalServicesItemTemplate { }
        private sealed class JobsItemTemplate : LocalServicesItemTemplate { }

        private void InitializeComponent()
        {
            var separatorColor = Color.FromHex("#E7EAEC");

            HVScrollGridView CreateList(string visiblePath, Func<object> loadTemplate)
            {
                var list = new HVScrollGridView { ListOrientation = StackOrientation.Vertical };
                list.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
                list.SetValue(HVScrollGridView.ItemTemplateProperty, new DataTemplate(loadTemplate));
                return list;
            }

            StackLayout CreateSection(string title, string tapCommandPath, string imagePath, IEnumerable<View> lists, string noAdsPath, string noAdsText)
            {
                var section = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 5),
                    BackgroundColor = Color.White
                };
                section.Children.Add(new BoxView
                {
                    BackgroundColor = separatorColor,
                    HeightRequest = 2,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0)
                });

                var header = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                var headerTap = new TapGestureRecognizer();
                headerTap.SetBinding(TapGestureRecognizer.CommandProperty, tapCommandPath);
                header.GestureRecognizers.Add(headerTap);
                header.Children.Add(new Label
                {
                    Text = title,
                    FontSize = 18,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#212121"),
                    Margin = new Thickness(10)
                });
                var expandImage = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 18,
                    WidthRequest = 18,
                    Margin = new Thickness(0, 0, 20, 0)
                };
                expandImage.SetBinding(Image.SourceProperty, imagePath);
                header.Children.Add(expandImage);
                section.Children.Add(header);

                section.Children.Add(new BoxView
                {
                    BackgroundColor = separatorColor,
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0)
                });

                foreach (var list in lists)
                {
                    section.Children.Add(list);
                }

                var noAds = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    BackgroundColor = Color.FromHex("#FDFCEC")
                };
                noAds.SetBinding(VisualElement.IsVisibleProperty, noAdsPath);
                noAds.Children.Add(new Image
                {
                    Source = "NoListing.png",
                    Aspect = Aspect.AspectFill,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(50, 0, 50, 20)
                });
                noAds.Children.Add(new Label
                {
                    Style = (Style)Application.Current.Resources["FontRegular"],
                    Text = noAdsText,
                    TextColor = Color.FromHex("#683F4F"),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontSize = 14,
                    Margin = new Thickness(10, 0, 10, 20),
                    HorizontalTextAlignment = TextAlignment.Center
                });
                section.Children.Add(noAds);

                return section;
            }

            myneedLSpartiallist = CreateList("LSblkpartialadvisible", new LocalServicesPartialItemTemplate { root = this }.LoadDataTemplate);
            myneedLSlist = CreateList("LSblkvisible", new LocalServicesItemTemplate { root = this }.LoadDataTemplate);
            myneedRMlist = CreateList("RMblkvisible", new RoommatesItemTemplate { root = this }.LoadDataTemplate);
            myneedRTlist = CreateList("Rentalsblkvisible", new RentalsItemTemplate { root = this }.LoadDataTemplate);
            myneedDClist = CreateList("Daycareblkvisible", new DaycareItemTemplate { root = this }.LoadDataTemplate);
            myneedJobslist = CreateList("Jobsblkvisible", new JobsItemTemplate { root = this }.LoadDataTemplate);
            // The cards' taps find the lists by name, and reach the commands through their BindingContext.
            Xamarin.Forms.Internals.INameScope names = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, names);
            names.RegisterName(nameof(myneedLSpartiallist), myneedLSpartiallist);
            names.RegisterName(nameof(myneedLSlist), myneedLSlist);
            var lists = new[] { ("LSPartialAds", myneedLSpartiallist), ("LSAds", myneedLSlist), ("RMAds", myneedRMlist), ("RTAds", myneedRTlist), ("DCAds", myneedDClist), ("JobsAds", myneedJobslist) };
            foreach (var (ads, list) in lists)
                list.SetBinding(HVScrollGridView.ItemsSourceProperty, ads);

            var sections = new StackLayout { Padding = new Thickness(5, 5, 5, 10) };
            sections.Children.Add(CreateSection("Local Services", "LS_Tap", "LSimg",
                new View[] { myneedLSpartiallist, myneedLSlist },
                "NoAdsLS", "You have not posted any Local Services Ads in Lanlerix.com"));
            sections.Children.Add(CreateSection("Roommates", "RM_Tap", "RMimg",
                new View[] { myneedRMlist },
                "NoAdsRM", "You have not posted any Roommates Ads in Lanlerix.com"));
            sections.Children.Add(CreateSection("Rentals", "RT_Tap", "RTimg",
                new View[] { myneedRTlist },
                "NoAdsRT", "You have not posted any Rentals Ads in Lanlerix.com"));
            sections.Children.Add(CreateSection("DayCare", "DC_Tap", "DCimg",
                new View[] { myneedDClist },
                "NoAdsDC", "You have not posted any Daycare Ads in Lanlerix.com"));
            sections.Children.Add(CreateSection("Jobs", "Jobs_Tap", "Jobsimg",
                new View[] { myneedJobslist },
                "NoAdsJobs", "You have not posted any Jobs Ads in Lanlerix.com"));

            var background = new StackLayout { BackgroundColor = Color.FromHex("#ECF2F4") };
            background.Children.Add(sections);

            Content = new ScrollView { Content = background };
        }
    }
}
