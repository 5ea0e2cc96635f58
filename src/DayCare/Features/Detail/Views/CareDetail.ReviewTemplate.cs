/*
 * Builds one review entry entirely in code: a round avatar, the contributor name, a posted-time
 * line with a rating badge, the review text, and a Share/Comment action bar, followed by a thin
 * divider. Each data value comes from a binding on the entry's own binding context (photourl,
 * imgvisible, imgnovisible, imgtext, contributor, postedago, rating, description), so one
 * construction path serves any review object. The two action taps instead take their commands from
 * the binding context of the page element named "reviewdetails" and pass the review itself as the
 * command parameter.
 */
using Xamarin.Forms;
using Refractored.XamForms.PullToRefresh;
using Xamarin.Forms.Xaml;
using NRIApp;
namespace NRIApp.DayCare.Features.Detail.Views
{
    public partial class CareDetail : ContentPage
    {
        /// <summary>
        /// Every call creates a fresh, unshared control tree and keeps nothing on the page, so each
        /// review gets its own controls and bindings.
        /// </summary>
        private View CreateReviewItemView()
        {
            // The commands live on this element's binding context, not on the review, so the tap
            // bindings below need it as an explicit source; the lookup runs once per call and
            // needs that name in the page's name scope.
            var reviewDetails = this.FindByName<Element>("reviewdetails");

            var photoImage = new Image
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.Fill
            };
            // Aspect.Fill stretches the photo to the frame's full 50 by 50 box, ignoring its
            // proportions.
            photoImage.SetBinding(Image.SourceProperty, new Binding("photourl"));

            // CornerRadius 25 is half of the 50 width and height, which turns the frame into a
            // circle; zero padding lets the image reach the edge.
            var photoFrame = new Frame
            {
                BackgroundColor = Color.FromHex("#3F6AD8"),
                WidthRequest = 50,
                HasShadow = false,
                HeightRequest = 50,
                CornerRadius = 25,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(0),
                Content = photoImage
            };
            // The photo frame and the initials frame sit side by side in the header row, so the
            // data must keep imgvisible and imgnovisible opposite; if both are true, two avatars
            // appear.
            photoFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("imgvisible"));

            var initialsLabel = new Label
            {
                FontSize = 26,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White
            };
            initialsLabel.SetBinding(Label.TextProperty, new Binding("imgtext"));
            // The label's visibility uses the same flag as its frame below, so both hide or show
            // together.
            initialsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("imgnovisible"));

            var initialsFrame = new Frame
            {
                BackgroundColor = Color.FromHex("#3F6AD8"),
                WidthRequest = 50,
                HasShadow = false,
                HeightRequest = 50,
                CornerRadius = 25,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(0),
                Content = initialsLabel
            };
            // This frame is identical to the photo frame except for its content, so either avatar
            // occupies the same 50 by 50 circle.
            initialsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("imgnovisible"));

            var contributorLabel = new Label
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#222222")
            };
            contributorLabel.SetBinding(Label.TextProperty, new Binding("contributor"));

            var clockImage = new Image
            {
                Source = ImageSource.FromFile("clock.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 14,
                WidthRequest = 14
            };

            // The postedago value is shown exactly as bound; no formatting is applied here.
            var postedLabel = new Label
            {
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.FromHex("#888888")
            };
            postedLabel.SetBinding(Label.TextProperty, new Binding("postedago"));

            // StartAndExpand claims the spare width in the info row, which pushes the rating
            // group, set to End, to the right edge.
            var postedLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            postedLayout.Children.Add(clockImage);
            postedLayout.Children.Add(postedLabel);

            // Fixed prefix shown left of the green rating badge.
            var ratedLabel = new Label
            {
                Text = "Rated ",
                FontSize = 11,
                TextColor = Color.FromHex("#888888"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };

            var ratingLabel = new Label
            {
                FontSize = 10,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // The rating value is turned into text by the binding's default conversion; there is
            // no converter or format string.
            ratingLabel.SetBinding(Label.TextProperty, new Binding("rating"));

            // The padding of 5 horizontal and 3 vertical sizes the badge around the rating text.
            var ratingFrame = new Frame
            {
                BackgroundColor = Color.FromHex("#45A455"),
                CornerRadius = 2,
                Padding = new Thickness(5, 3, 5, 3),
                Content = ratingLabel
            };

            var ratingLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End
            };
            ratingLayout.Children.Add(ratedLabel);
            ratingLayout.Children.Add(ratingFrame);

            var infoLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            infoLayout.Children.Add(postedLayout);
            infoLayout.Children.Add(ratingLayout);

            // The contributor column holds the name on top and the posted/rating row beneath it,
            // and fills the width left after the avatar.
            var contributorLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            contributorLayout.Children.Add(contributorLabel);
            contributorLayout.Children.Add(infoLayout);

            // Order gives avatar first, then the name column; only one avatar frame is visible
            // when the two flags differ.
            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            headerLayout.Children.Add(photoFrame);
            headerLayout.Children.Add(initialsFrame);
            headerLayout.Children.Add(contributorLayout);

            var descriptionLabel = new Label
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.FromHex("#888888")
            };
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("description"));

            var descriptionLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            descriptionLayout.Children.Add(descriptionLabel);

            var shareTap = new TapGestureRecognizer();
            // The path walks from the "reviewdetails" element into its binding context to reach
            // sharecmd; the parameter binding "." passes the whole review object, so the command
            // knows which entry was tapped.
            shareTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.sharecmd", source: reviewDetails));
            shareTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var shareLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // The recognizer is on the layout, not on the icon or label, so a tap anywhere in the
            // Share group fires it.
            shareLayout.GestureRecognizers.Add(shareTap);
            shareLayout.Children.Add(new Image
            {
                Source = ImageSource.FromFile("share2.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20
            });
            shareLayout.Children.Add(new Label
            {
                Text = "Share",
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#888888")
            });

            // A 1-unit-wide white bar between the two actions; vertical FillAndExpand makes it
            // span the bar's height.
            var actionSeparator = new BoxView
            {
                WidthRequest = 1,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };

            var commentTap = new TapGestureRecognizer();
            // Same pattern as Share: commentviewcmd comes from the page element's context and gets
            // the tapped review as its parameter.
            commentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.commentviewcmd", source: reviewDetails));
            commentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var commentLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            commentLayout.GestureRecognizers.Add(commentTap);
            commentLayout.Children.Add(new Image
            {
                Source = ImageSource.FromFile("comment.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20
            });
            commentLayout.Children.Add(new Label
            {
                Text = "Comment",
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#888888")
            });

            // Both action groups use CenterAndExpand, so they split the grey bar's width and each
            // centres within its half; the top margin of 15 separates the bar from the text.
            var actionsLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#F3F1F2"),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 15, 0, 0)
            };
            actionsLayout.Children.Add(shareLayout);
            actionsLayout.Children.Add(actionSeparator);
            actionsLayout.Children.Add(commentLayout);

            // A 1-unit-high line under the action bar divides this entry from the next.
            var bottomLine = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.FromHex("#ECF2F4")
            };

            // Child order sets the vertical layout: header, description, actions, divider; the top
            // margin of 15 spaces consecutive entries.
            var itemLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 15, 0, 0)
            };
            itemLayout.Children.Add(headerLayout);
            itemLayout.Children.Add(descriptionLayout);
            itemLayout.Children.Add(actionsLayout);
            itemLayout.Children.Add(bottomLine);

            // Wrapping the stack in a ContentView hands the caller a single View holding the whole
            // entry.
            return new ContentView
            {
                Content = itemLayout
            };
        }
    }
}
