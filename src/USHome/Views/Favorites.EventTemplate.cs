/*
 * Builds one card view for a favorited event: a white rounded frame showing the title, a row with
 * the date and city, and a row with the organizer and a delete icon. The labels bind by property
 * path to whatever item becomes the card's BindingContext. The two tap recognizers take their
 * commands from listeventdata's BindingContext instead, and both pass the card's item as the
 * command parameter. Tapping the card runs the detail command, and tapping the trash icon runs the
 * delete command.
 */
using NRIApp.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.USHome.Views
{
    public partial class Favorites : ContentPage
    {
        /// <summary>
        /// Each call builds new labels, recognizers and layouts, so no control or binding is shared
        /// between cards built by separate calls.
        /// </summary>
        private View LoadFavoriteItemTemplate()
        {
            var detailTap = new TapGestureRecognizer();
            // Setting source resolves this path against the listeventdata element rather than the
            // card's item, so the command comes from that element's BindingContext. The reference
            // is captured when this line runs.
            detailTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetoeventdetail", source: listeventdata));
            // The "." path passes the card's whole BindingContext to the command, which tells the
            // command which favorite was tapped.
            detailTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            // Same pattern as the detail tap, but it targets the delete command and is attached
            // only to the trash image further down.
            var deleteTap = new TapGestureRecognizer();
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Favoritetoeventdelete", source: listeventdata));
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            // The style is looked up in the application resources and cast, so the FontRegular key
            // must hold a Style when this runs. Values set directly here override what the style
            // sets.
            var titleLabel = new Label{ Style=(Style)Application.Current.Resources["FontRegular"],
                                            FontSize  = 14, TextColor= Color.FromHex("#212121"),
                                            HorizontalOptions=LayoutOptions.FillAndExpand ,VerticalOptions=LayoutOptions.Start };
            // Binding paths must match the item's property names exactly. A path that matches
            // nothing leaves the label empty rather than failing.
            titleLabel.SetBinding(Label.TextProperty, "title");

            // The date label is only as wide as its text, and its right margin of 10 separates it
            // from the pin icon that follows. TailTruncation ends overlong text with an ellipsis
            // instead of wrapping it.
            var dateLabel = new Label{FontSize=12, TextColor= Color.FromHex("#878787"),
                                             HorizontalOptions=LayoutOptions.Start,  Style=(Style)Application.Current.Resources["FontRegular"],
                                             VerticalOptions=LayoutOptions.Start,Margin=new Thickness(0,0,10,0),LineBreakMode=LineBreakMode.TailTruncation};
            dateLabel.SetBinding(Label.TextProperty, "evtdate");

            // FillAndExpand lets the city label take the rest of the row after the date, so the
            // city is truncated first when space runs out.
            var cityLabel = new Label{FontSize=12, TextColor= Color.FromHex("#878787"),
                                             HorizontalOptions=LayoutOptions.FillAndExpand,  Style=(Style)Application.Current.Resources["FontRegular"],
                                             VerticalOptions=LayoutOptions.Start ,LineBreakMode=LineBreakMode.TailTruncation};
            cityLabel.SetBinding(Label.TextProperty, "citystatecode");

            var organizerLabel = new Label{FontSize=12, TextColor= Color.FromHex("#878787"),
                                             HorizontalOptions=LayoutOptions.FillAndExpand,  Style=(Style)Application.Current.Resources["FontRegular"],
                                             VerticalOptions=LayoutOptions.Start,LineBreakMode=LineBreakMode.TailTruncation};
            organizerLabel.SetBinding(Label.TextProperty, "orgname");

            // detailTap sits on the outermost layout covering the whole card, while deleteTap sits
            // only on the trash image. The bottom margin of 10 spaces consecutive cards apart.
            var listview = new ContentView
            {
                Content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 10),
                    GestureRecognizers = { detailTap },
                    Children =
                    {
                       new Frame{
                                // Zero frame padding leaves the inner layout's padding of
                                // (10,5,10,0) to set the spacing inside the rounded corners.
                                CornerRadius=4,
                                Padding=new Thickness(0),
                                BackgroundColor=Color.White,
                                Content=new StackLayout
                                {
                                    Children=
                                    {
                                        new StackLayout
                                        {
                                            // Content stacks top to bottom: the title, then clock
                                            // icon, date, pin icon and city, then an icon, the
                                            // organizer and the 24x24 trash image. The trash
                                            // image's right margin of 15 keeps it off the card
                                            // edge.
                                            VerticalOptions =LayoutOptions.Start,
                                            HorizontalOptions=LayoutOptions.FillAndExpand,
                                            Padding=new Thickness(10,5,10,0),
                                            Children=
                                            {
                                                titleLabel,
                                                new StackLayout{ Orientation=StackOrientation.Horizontal,
                                                                 HorizontalOptions=LayoutOptions.FillAndExpand,
                                                                 VerticalOptions=LayoutOptions.FillAndExpand,
                                                    Children=
                                                    {
                                                        new Image{Source="clock.png",HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.Start,HeightRequest=16,WidthRequest=16},
                                                        dateLabel,
                                                        new Image{Source="placeholder.png",HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.Start,HeightRequest=16,WidthRequest=16},
                                                        cityLabel
                                                    }},
                                                new StackLayout{ Orientation=StackOrientation.Horizontal,
                                                                 HorizontalOptions=LayoutOptions.FillAndExpand,
                                                                 VerticalOptions=LayoutOptions.FillAndExpand,
                                                                 Padding=new Thickness(0,0,0,10),
                                                    Children=
                                                    {
                                                        new Image{Source="LsServiceIcon.png",HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.Start,HeightRequest=16,WidthRequest=16},
                                                        organizerLabel,
                                                        new Image{Source="Trash.png" , HorizontalOptions=LayoutOptions.Start,VerticalOptions=LayoutOptions.End,HeightRequest=24,WidthRequest=24,Margin=new Thickness(0,0,15,0),
                                                                  GestureRecognizers={ deleteTap }}
                                                    }}
                                            }
                                        }
                                    }
                                }
                       }
                    }
                }
            };

            // No BindingContext is set here, so the labels and command parameters stay empty until
            // the caller assigns one.
            return listview;
        }
    }
}
