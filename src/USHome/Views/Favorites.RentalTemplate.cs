/*
 * Builds in code the card view for one favourite rental listing, binding its labels to the item's
 * title, crdate, citystatecode and roomtype properties. Each call returns a new view tree, so the
 * same method can produce one card per list item. Taps on the whole card, the trash image and the
 * mail image run commands found on the BindingContext of listrentalsdata, and each command gets
 * the tapped item as its parameter. FindStyle supplies the shared label style, trying the page's
 * resources before the application's. Event_Tapped opens a URI stored in a tapped image's ClassId.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.USHome.Views
{
    public partial class Favorites : ContentPage
    {
        private void Event_Tapped(object sender, EventArgs e)
        {
            // A sender that is not an Image makes this cast throw InvalidCastException.
            Image item = (Image)sender;
            // Appending "" turns a null ClassId into an empty string, which the Uri constructor
            // rejects with a UriFormatException, so ClassId must hold an absolute URI.
            Device.OpenUri(new Uri(item.ClassId + ""));
        }

        private object LoadFavoriteRentalTemplate()
        {
            // Opens the rental details when the card is tapped
            var detailTap = new TapGestureRecognizer();
            // The command path is resolved against listrentalsdata's BindingContext, because the
            // card's own BindingContext is the listing item, which has no commands. Binding(".")
            // then passes that item itself as the parameter.
            detailTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetorentaldetail", source: listrentalsdata));
            detailTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            // Locally set FontSize and TextColor take precedence over setters in the FontRegular
            // style, whatever their order in the initializer. A missing style (null) leaves the
            // default look.
            var titleLabel = new Label
            {
                Style = FindStyle("FontRegular"),
                FontSize = 14,
                TextColor = Color.FromHex("#212121"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            // Binding paths without a source resolve against the listing item that the card
            // inherits as its BindingContext.
            titleLabel.SetBinding(Label.TextProperty, new Binding("title"));

            var dateLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 12,
                Style = FindStyle("FontRegular"),
                TextColor = Color.FromHex("#878787"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 10, 0)
            };
            // The right margin of 10 separates the date from the location pin icon that follows
            // it.
            dateLabel.SetBinding(Label.TextProperty, new Binding("crdate"));

            var locationLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 12,
                Style = FindStyle("FontRegular"),
                TextColor = Color.FromHex("#878787"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            locationLabel.SetBinding(Label.TextProperty, new Binding("citystatecode"));

            // Children go in this order: clock icon, date, pin icon, location. The location label
            // fills the remaining width and truncates at its tail.
            var infoRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            infoRow.Children.Add(new Image
            {
                Source = ImageSource.FromFile("clock.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 16,
                WidthRequest = 16
            });
            infoRow.Children.Add(dateLabel);
            infoRow.Children.Add(new Image
            {
                Source = ImageSource.FromFile("placeholder.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 16,
                WidthRequest = 16
            });
            infoRow.Children.Add(locationLabel);

            var roomTypeLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 12,
                Style = FindStyle("FontRegular"),
                TextColor = Color.FromHex("#878787"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            roomTypeLabel.SetBinding(Label.TextProperty, new Binding("roomtype"));

            // Removes the listing from the favourites
            var deleteTap = new TapGestureRecognizer();
            // Uses the same pattern as the detail tap: the delete command comes from the list's
            // context and receives the tapped listing.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetorentaldelete", source: listrentalsdata));
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            var deleteImage = new Image
            {
                Source = ImageSource.FromFile("Trash.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 24,
                WidthRequest = 24,
                Margin = new Thickness(0, 0, 15, 0)
            };
            // The recogniser is attached to the image rather than the row, so only the trash icon
            // starts a delete.
            deleteImage.GestureRecognizers.Add(deleteTap);

            // Opens the response form to contact the lister
            var contactTap = new TapGestureRecognizer();
            contactTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetorentalrespform", source: listrentalsdata));
            contactTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            var contactImage = new Image
            {
                Source = ImageSource.FromFile("contactmail.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 24,
                WidthRequest = 24
            };
            contactImage.GestureRecognizers.Add(contactTap);

            // Holds the room type and the two action icons. The bottom padding of 10 keeps the
            // icons off the frame's lower edge.
            var actionRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 10)
            };
            actionRow.Children.Add(new Image
            {
                Source = ImageSource.FromFile("LsServiceIcon.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 16,
                WidthRequest = 16
            });
            actionRow.Children.Add(roomTypeLabel);
            actionRow.Children.Add(deleteImage);
            actionRow.Children.Add(contactImage);

            var details = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 5, 10, 0)
            };
            details.Children.Add(titleLabel);
            details.Children.Add(infoRow);
            details.Children.Add(actionRow);

            var frameContent = new StackLayout();
            frameContent.Children.Add(details);

            // Zero padding lets the details layout's own padding of 10, 5, 10, 0 set the inner
            // spacing alone.
            var frame = new Frame
            {
                CornerRadius = 4,
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                Content = frameContent
            };

            // The bottom margin of 10 makes the gap between consecutive cards.
            var card = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 10)
            };
            // Attaching detailTap to the outer layout makes the whole card area open the listing
            // details.
            card.GestureRecognizers.Add(detailTap);
            card.Children.Add(frame);

            // Wrapping the card in a ContentView gives the caller a single View as the template's
            // root.
            return new ContentView { Content = card };
        }

        /// <summary>
        /// Looks in the page's Resources first, then in Application.Current.Resources. It returns
        /// null when neither has the key, or when the stored value is not a Style, because of the
        /// as-cast.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
