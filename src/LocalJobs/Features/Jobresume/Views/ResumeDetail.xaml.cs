/*
 * Builds the code-behind for a resume detail page. The constructor creates a ResumeDetailVM, gives
 * it this page's Navigation, and registers three MessagingCenter handlers that react only to
 * messages sent by that view model. Each handler turns a string payload into one action: a
 * like-list call on the view model, a phone call, or a quick-message popup. The rest of the
 * constructor assigns item templates to the page's named lists, most of them the same grey chip (a
 * label inside a rounded Frame). CreateTagItemTemplate builds that chip as a reusable template.
 */
using NRIApp.LocalJobs.Features.Jobresume.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Jobresume.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResumeDetail : ContentPage
    {
        public ResumeDetail()
        {
            // InitializeComponent must run first because it creates the named list fields and
            // loads the page Resources used below; before it the list fields are null.
            InitializeComponent ();
            // The view model must exist before the Subscribe calls, because each call passes it as
            // the sender filter.
            BindingContext = new ResumeDetailVM();
            (BindingContext as ResumeDetailVM).Initialize(Navigation);

            // Unsubscribing first means this page holds at most one handler per message, so a
            // message is never handled twice. Delivery happens only when the sender is this
            // page's ResumeDetailVM and the payload is a string. A message sent with another sender or
            // argument type is silently ignored.
            MessagingCenter.Unsubscribe<ResumeDetailVM, string>(this, "JobLikeViewAll");
            // The sender filter is the view model instance captured at subscription time. If
            // BindingContext is later replaced, messages from the new view model are not
            // delivered. The handler body, by contrast, reads BindingContext only when a message
            // arrives.
            MessagingCenter.Subscribe<ResumeDetailVM, string>(this, "JobLikeViewAll", (sender, args) =>
            {
                (BindingContext as ResumeDetailVM).ViewAllJobLike(args);
            }, BindingContext as ResumeDetailVM);

            MessagingCenter.Unsubscribe<ResumeDetailVM, string>(this, "JobCall");
            MessagingCenter.Subscribe<ResumeDetailVM, string>(this, "JobCall", (sender, args) =>
            {
                // The payload string goes unchanged to CommonMethods.CallNumber; no formatting or
                // check of the number is done here.
                CommonMethods.CallNumber(args);
            }, BindingContext as ResumeDetailVM);

            MessagingCenter.Unsubscribe<ResumeDetailVM, string> (this, "JobQuickMessage");
            MessagingCenter.Subscribe<ResumeDetailVM, string>(this, "JobQuickMessage", (sender, args) =>
            {
                // Each JobQuickMessage message builds a new QuickMessagePopup from its payload and
                // pushes it through NavigationManager.
                NavigationManager.PushPopup(new QuickMessagePopup(args));
            }, BindingContext as ResumeDetailVM);


            // The lambda runs once for every item view the list creates, so each item gets its own
            // Label, Frame and container. A single shared view could not work, since a view can
            // have only one parent.
            listview.ItemTemplate = new DataTemplate(() =>
            {
                var lblvalue = new Label();
                lblvalue.FontSize = 12;
                lblvalue.TextColor = Color.FromHex("#393939");
                // Resources is the page's own dictionary. Its indexer throws if "FontRegular" is
                // missing, and the as-cast yields null if the entry is not a Style.
                lblvalue.Style = (Resources["FontRegular"] as Style);
                // NoWrap keeps each chip's text on a single line instead of wrapping it onto a
                // second line.
                lblvalue.LineBreakMode = LineBreakMode.NoWrap;
                lblvalue.HorizontalOptions = LayoutOptions.Start;
                lblvalue.VerticalOptions = LayoutOptions.Center;
                // Binding path "." binds to the item itself, so an item "Java" shows as the label
                // text Java.
                lblvalue.SetBinding(Label.TextProperty, ".");
                var itemcontainer = new StackLayout();
                var itemview = new Frame
                {
                    BackgroundColor = Color.FromHex("#E6E5E5"),
                    CornerRadius = 2f,
                    HasShadow = false,
                    Padding = new Thickness(10)
                };
                itemview.Content = lblvalue;
                itemcontainer.Children.Add(itemview);
                itemcontainer.HorizontalOptions = LayoutOptions.Start;
                itemcontainer.VerticalOptions = LayoutOptions.Start;
                itemcontainer.Orientation = StackOrientation.Horizontal;
                // Thickness order is left, top, right, bottom: 5 left and top, 10 right, 15 below.
                // Chips therefore sit further apart vertically below than above.
                itemcontainer.Margin = new Thickness(5, 5, 10, 15);
                // The template must return one View, so the container is wrapped in a ContentView
                // root.
                return new ContentView { Content = itemcontainer };
            });


            // Builds the same chip as the listview template so skills look identical; a style
            // change has to be made in each copy of this lambda.
            skillslistview.ItemTemplate = new DataTemplate(() =>
            {
                var lblvalue = new Label();
                lblvalue.FontSize = 12;
                lblvalue.TextColor = Color.FromHex("#393939");
                lblvalue.Style = (Resources["FontRegular"] as Style);
                lblvalue.LineBreakMode = LineBreakMode.NoWrap;
                lblvalue.HorizontalOptions = LayoutOptions.Start;
                lblvalue.VerticalOptions = LayoutOptions.Center;
                lblvalue.SetBinding(Label.TextProperty, ".");
                var itemcontainer = new StackLayout();
                var itemview = new Frame
                {
                    BackgroundColor = Color.FromHex("#E6E5E5"),
                    CornerRadius = 2f,
                    HasShadow = false,
                    Padding = new Thickness(10)
                };
                itemview.Content = lblvalue;
                itemcontainer.Children.Add(itemview);
                itemcontainer.HorizontalOptions = LayoutOptions.Start;
                itemcontainer.VerticalOptions = LayoutOptions.Start;
                itemcontainer.Orientation = StackOrientation.Horizontal;
                itemcontainer.Margin = new Thickness(5, 5, 10, 15);
                return new ContentView { Content = itemcontainer };
            });


            // Same chip again for the full skills list, with the same colours, font and margins as
            // the two lambdas above.
            fullskillslistview.ItemTemplate = new DataTemplate(() =>
            {
                var lblvalue = new Label();
                lblvalue.FontSize = 12;
                lblvalue.TextColor = Color.FromHex("#393939");
                lblvalue.Style = (Resources["FontRegular"] as Style);
                lblvalue.LineBreakMode = LineBreakMode.NoWrap;
                lblvalue.HorizontalOptions = LayoutOptions.Start;
                lblvalue.VerticalOptions = LayoutOptions.Center;
                lblvalue.SetBinding(Label.TextProperty, ".");
                var itemcontainer = new StackLayout();
                var itemview = new Frame
                {
                    BackgroundColor = Color.FromHex("#E6E5E5"),
                    CornerRadius = 2f,
                    HasShadow = false,
                    Padding = new Thickness(10)
                };
                itemview.Content = lblvalue;
                itemcontainer.Children.Add(itemview);
                itemcontainer.HorizontalOptions = LayoutOptions.Start;
                itemcontainer.VerticalOptions = LayoutOptions.Start;
                itemcontainer.Orientation = StackOrientation.Horizontal;
                itemcontainer.Margin = new Thickness(5, 5, 10, 15);
                return new ContentView { Content = itemcontainer };
            });



            experiencelistview.ItemTemplate = new DataTemplate(() =>
            {
                var lblvalue = new Label();
                lblvalue.FontSize = 12;
                lblvalue.TextColor = Color.FromHex("#393939");
                lblvalue.Style = (Resources["FontRegular"] as Style);
                lblvalue.LineBreakMode = LineBreakMode.NoWrap;
                lblvalue.HorizontalOptions = LayoutOptions.Start;
                lblvalue.VerticalOptions = LayoutOptions.Center;
                lblvalue.SetBinding(Label.TextProperty, ".");
                var itemcontainer = new StackLayout();
                var itemview = new Frame
                {
                    BackgroundColor = Color.FromHex("#E6E5E5"),
                    CornerRadius = 2f,
                    HasShadow = false,
                    Padding = new Thickness(10)
                };
                itemview.Content = lblvalue;
                itemcontainer.Children.Add(itemview);
                itemcontainer.HorizontalOptions = LayoutOptions.Start;
                itemcontainer.VerticalOptions = LayoutOptions.Start;
                itemcontainer.Orientation = StackOrientation.Horizontal;
                itemcontainer.Margin = new Thickness(5, 5, 10, 15);
                return new ContentView { Content = itemcontainer };
            });
            // The experience list shows the timeline rows, not chips.
            experiencelistview.ItemTemplate = CreateExperienceTemplate();
            // The DataTemplate receives the method group, so CreateSkillRatingView is called once
            // for each item view the list builds.
            skillratinglist.ItemTemplate = new DataTemplate(CreateSkillRatingView);
        }

        /// <summary>
        /// Returns a new template on each call. It builds the same chip as the constructor's
        /// lambdas, except that the text colour is #333333 rather than #393939.
        /// </summary>
        private DataTemplate CreateTagItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var lblvalue = new Label();
                lblvalue.SetBinding(Label.TextProperty, ".");
                lblvalue.FontSize = 12;
                lblvalue.TextColor = Color.FromHex("#333333");
                lblvalue.Style = (Resources["FontRegular"] as Style);
                lblvalue.LineBreakMode = LineBreakMode.NoWrap;
                lblvalue.HorizontalOptions = LayoutOptions.Start;
                lblvalue.VerticalOptions = LayoutOptions.Center;
                var itemcontainer = new StackLayout();
                itemcontainer.Orientation = StackOrientation.Horizontal;
                itemcontainer.HorizontalOptions = LayoutOptions.Start;
                itemcontainer.VerticalOptions = LayoutOptions.Start;
                itemcontainer.Margin = new Thickness(5, 5, 10, 15);
                var itemview = new Frame
                {
                    BackgroundColor = Color.FromHex("#E6E5E5"),
                    CornerRadius = 2f,
                    HasShadow = false,
                    Padding = new Thickness(10)
                };
                itemview.Content = lblvalue;
                itemcontainer.Children.Add(itemview);
                // As in the constructor's lambdas, the ContentView is the single root view
                // returned for each item.
                return new ContentView { Content = itemcontainer };
            });
        }
    }
}
