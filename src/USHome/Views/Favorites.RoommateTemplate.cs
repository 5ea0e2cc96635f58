/*
 * Builds the card layout shown for each favourited roommate listing and handles the
 * bottom-navigation taps. Each card binds its labels to the item's title, crdate, citystatecode
 * and roomtype properties. Its three tap gestures (delete, contact, detail) run commands taken
 * from the BindingContext of listroomatesdata, and each passes the tapped item as the parameter.
 * Label styles are looked up first in the page's resources, then the application's. The Home
 * handler reads the user id from the page model bound to listroommates.
 */
#pragma warning disable
using NRIApp.Abstraction;
using NRIApp.PageModels;
using Refractored.XamForms.PullToRefresh;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.USHome.Views
{
	public partial class Favorites : ContentPage
	{
		/// <summary>The pull-to-refresh around the favourites, which reloads them.</summary>
		public class PullToRefreshLayoutView : PullToRefreshLayout
		{
		}

        #region favourite item template
        /// <summary>
        /// The factory lambda runs each time the template is realised for an item, so every row
        /// gets its own fresh set of labels, images and gesture recognisers rather than sharing
        /// controls between rows.
        /// </summary>
        private DataTemplate CreateRoommateTemplate()
        {
            return new DataTemplate(() =>
            {
                var titleLabel = new Label
                {
                    Style = GetStyleResource("FontRegular"),
                    FontSize = 14,
                    TextColor = Color.FromHex("#212121"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                // The path is resolved against the row's BindingContext, which is the list item,
                // so the item must expose a property named exactly title for the text to appear.
                titleLabel.SetBinding(Label.TextProperty, new Binding("title"));

                // The 10-unit right margin keeps the date apart from the location icon that
                // follows it in the same row.
                var dateLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    Style = GetStyleResource("FontRegular"),
                    TextColor = Color.FromHex("#878787"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 0, 10, 0)
                };
                dateLabel.SetBinding(Label.TextProperty, new Binding("crdate"));

                var cityLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    Style = GetStyleResource("FontRegular"),
                    TextColor = Color.FromHex("#878787"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                cityLabel.SetBinding(Label.TextProperty, new Binding("citystatecode"));

                // Children go left to right as clock icon, date, location icon, city. The city
                // label uses FillAndExpand with tail truncation, so a long city string takes the
                // leftover width and is cut off instead of pushing the row wider.
                var infoRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                infoRow.Children.Add(new Image
                {
                    Source = "clock.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 16,
                    WidthRequest = 16
                });
                infoRow.Children.Add(dateLabel);
                infoRow.Children.Add(new Image
                {
                    Source = "placeholder.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 16,
                    WidthRequest = 16
                });
                infoRow.Children.Add(cityLabel);

                var roomTypeLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    Style = GetStyleResource("FontRegular"),
                    TextColor = Color.FromHex("#878787"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                roomTypeLabel.SetBinding(Label.TextProperty, new Binding("roomtype"));

                // The delete, contact and detail gestures are each built the same way: a command
                // binding plus a parameter binding.
                var deleteTap = new TapGestureRecognizer();
                // The row's own context is the item, which does not hold the command. Setting
                // source to listroomatesdata makes the path start at that element, and its
                // BindingContext.Favoritetoroommatedelete is then resolved on whatever object is
                // bound there.
                deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetoroommatedelete", source: listroomatesdata));
                // The path "." binds the parameter to the row's whole BindingContext, so the
                // command receives the favourite item itself rather than one of its fields.
                deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                var deleteImage = new Image
                {
                    Source = "Trash.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    HeightRequest = 24,
                    WidthRequest = 24,
                    Margin = new Thickness(0, 0, 15, 0)
                };
                deleteImage.GestureRecognizers.Add(deleteTap);

                var contactTap = new TapGestureRecognizer();
                // The contact command is reached through the same element as delete, so both
                // resolve against one shared context object.
                contactTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetorommaterespform", source: listroomatesdata));
                contactTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                var contactImage = new Image
                {
                    Source = "contactmail.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    HeightRequest = 24,
                    WidthRequest = 24
                };
                contactImage.GestureRecognizers.Add(contactTap);

                // Row order is service icon, room type, trash icon, mail icon. The 10-unit bottom
                // padding keeps the action icons off the card's lower edge.
                var actionRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 0, 10)
                };
                actionRow.Children.Add(new Image
                {
                    Source = "LsServiceIcon.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 16,
                    WidthRequest = 16
                });
                actionRow.Children.Add(roomTypeLabel);
                // The trash icon's 15-unit right margin is the only gap between it and the mail
                // icon, which has no margin of its own.
                actionRow.Children.Add(deleteImage);
                actionRow.Children.Add(contactImage);

                var content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 5, 10, 0)
                };
                content.Children.Add(titleLabel);
                content.Children.Add(infoRow);
                content.Children.Add(actionRow);

                var frameContent = new StackLayout();
                frameContent.Children.Add(content);

                // With the frame's padding set to 0, the inner content's padding of 10, 5, 10, 0
                // alone sets the space between the text and the card edge.
                var card = new Frame
                {
                    CornerRadius = 4,
                    Padding = new Thickness(0),
                    BackgroundColor = Color.White,
                    Content = frameContent
                };

                // This gesture is attached to the outer container that holds the whole card, not
                // to any single label, so it reacts to taps on the card as a whole.
                var detailTap = new TapGestureRecognizer();
                detailTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetorommatedetail", source: listroomatesdata));
                detailTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var container = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 10)
                };
                container.GestureRecognizers.Add(detailTap);
                container.Children.Add(card);

                return new ContentView { Content = container };
            });
        }

        /// <summary>
        /// The page's Resources are checked before Application.Current.Resources, so a page-level
        /// entry overrides an application-level one with the same key. If neither dictionary has
        /// the key, or the stored value is not a Style, the cast yields null and the label keeps
        /// its default look.
        /// </summary>
        private Style GetStyleResource(string key)
        {
            object value;
            // The null checks let the lookup fall through when the page has no resource
            // dictionary, instead of throwing.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
        #endregion

        #region bottom navigation
        void Handle_Home(object sender, System.EventArgs e)
        {
            // The as-cast gives null when listroommates is bound to anything other than a
            // Favoritepagemodel. In that case the next line throws a NullReferenceException when
            // it calls Getmenuproperties.
            var pageModel = listroommates.BindingContext as Favoritepagemodel;
            // The user id comes from the page model's menu properties and is handed to the
            // platform INavigationView implementation found through DependencyService.
            DependencyService.Get<INavigationView>().InitHome(pageModel.Getmenuproperties().userid);
        }

        void Handle_friends(object sender, System.EventArgs e)
        {
           
        }
        void Handle_favourites(object sender, System.EventArgs e)
        {
            
        }

        void Handle_profile(object sender, System.EventArgs e)
        {
            
        }
        void Handle_messages(object sender, System.EventArgs e)
        {
            
        }
        void Handle_posts(object sender, System.EventArgs e)
        {
            
        }
        #endregion
    }
}
