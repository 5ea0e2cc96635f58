/*
 * Builds the card layout for each entry of the online class list. CreateOnlineListTemplate returns
 * a DataTemplate whose factory runs once per displayed item and builds a new set of views for it.
 * The labels bind by path to properties of that item, and the buttons and card tap bind to
 * commands found on the BindingContext of onlinelist. The helpers below the template share the
 * same building steps: GetStyle looks up a named style, CreateLabel applies a font size, style,
 * color and text binding, and the row, column and divider builders combine these into the card's
 * repeated parts.
 */
using NRIApp.Helpers;
using Xamarin.Forms;
using Acr.UserDialogs;

namespace NRIApp.LocalService.Features.Views.Detail
{
    public partial class LS_Detail : ContentPage
    {
        #region Online list template

        /// <summary>
        /// Each call of the factory lambda produces a separate tree for one item, so no view is
        /// shared between cards. That is also why the dividers come from CreateDivider on each use
        /// rather than from one shared instance, since a view can have only one parent.
        /// </summary>
        private DataTemplate CreateOnlineListTemplate()
        {
            return new DataTemplate(() =>
            {
                var dividerColor = Color.FromHex("#E7EAEC");
                // The same accent color is used for the size row text and for the background of
                // the batch card, so changing it recolors both.
                var accentColor = Color.FromHex("#08A182");

                // Class header
                var titleLabel = CreateLabel("classmastertitle", 14, "FontBold", Color.FromHex("#212121"));
                titleLabel.Margin = new Thickness(0, 2, 0, 2);

                // Shows an icon with the bound sizeallowtxt text, in bold and in the accent color.
                var sizeRow = CreateIconRow("ItJobs.png", "sizeallowtxt", "FontBold", accentColor);

                // Level / age / length
                var infoGrid = new Grid();
                // Four equal star columns are defined but only three are filled, so each info
                // column gets a quarter of the row's width.
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // Each cell pairs a fixed caption with a bold value bound to the item, for example
                // Level above the classlevels value.
                infoGrid.Children.Add(CreateInfoColumn("Level", "classlevels"), 0, 0);
                infoGrid.Children.Add(CreateInfoColumn("Age", "avgage"), 1, 0);
                infoGrid.Children.Add(CreateInfoColumn("Class Length", "classlength"), 2, 0);

                // The negative top and bottom margins of 3 pull the grey info band up to the
                // divider above it and down to the divider below it.
                var infoStack = new StackLayout
                {
                    BackgroundColor = Color.FromHex("#F7F7F7"),
                    Padding = new Thickness(10),
                    Margin = new Thickness(0, -3, 0, -3),
                    Children = { infoGrid }
                };

                // Services
                var servicesCaption = new Label
                {
                    Text = "Services:",
                    WidthRequest = 85,
                    FontSize = 12,
                    Style = GetStyle("FontRegular"),
                    TextColor = Color.FromHex("#666666"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                // The caption has a fixed width of 85, and this label fills the rest of the row,
                // cutting off long service text with an ellipsis at the end.
                var servicesLabel = CreateLabel("ptag", 12, "FontRegular", Color.FromHex("#212121"));
                servicesLabel.LineBreakMode = LineBreakMode.TailTruncation;
                servicesLabel.HorizontalTextAlignment = TextAlignment.Start;
                servicesLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
                servicesLabel.VerticalOptions = LayoutOptions.Start;

                var servicesRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children = { servicesCaption, servicesLabel }
                };

                // Batch card
                var batchDateLabel = CreateLabel("batchdate", 12, "FontBold", Color.White);
                // Date and amount use StartAndExpand, so in their rows they take up the spare
                // width before the fixed-width seats label.
                batchDateLabel.LineBreakMode = LineBreakMode.TailTruncation;
                batchDateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                batchDateLabel.VerticalOptions = LayoutOptions.Center;

                var batchTimeLabel = CreateLabel("batchtime", 12, "FontRegular", Color.FromHex("#C8F7EE"));
                batchTimeLabel.HorizontalOptions = LayoutOptions.Start;
                batchTimeLabel.VerticalOptions = LayoutOptions.Start;

                var amountLabel = CreateLabel("finalamount", 18, "FontBold", Color.White);
                amountLabel.LineBreakMode = LineBreakMode.TailTruncation;
                amountLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                amountLabel.VerticalOptions = LayoutOptions.Center;

                var seatsLeftLabel = CreateLabel("batchseatsleft", 11, "FontRegular", Color.White);
                // A fixed width of 85 keeps the seats text in a stable column at the right end of
                // the amount row.
                seatsLeftLabel.WidthRequest = 85;
                seatsLeftLabel.HorizontalOptions = LayoutOptions.End;
                seatsLeftLabel.VerticalOptions = LayoutOptions.Center;

                // With zero margin and padding, the accent background runs to the edge of the
                // frame, and the inner stack supplies the 10 by 5 inset around the batch details.
                var batchFrame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    BackgroundColor = accentColor,
                    Content = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Start,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 5, 10, 5),
                        Children =
                        {
                            batchDateLabel,
                            batchTimeLabel,
                            CreateDivider(Color.FromHex("#84D0C1")),
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                VerticalOptions = LayoutOptions.Start,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Children = { amountLabel, seatsLeftLabel }
                            }
                        }
                    }
                };

                // The batch card sits in a horizontal scroll view, so a card wider than the screen
                // can be scrolled sideways instead of squeezing its labels.
                var batchScroll = new ScrollView
                {
                    Orientation = ScrollOrientation.Horizontal,
                    Padding = new Thickness(0),
                    Content = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Start,
                        Padding = new Thickness(0, 5, 0, 5),
                        Children = { batchFrame }
                    }
                };

                var batchStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0, 10, 0, 0),
                    Children = { batchScroll }
                };
                // When the item's isbatchavail is false, the whole batch section, including its
                // scroll view, is hidden.
                batchStack.SetBinding(VisualElement.IsVisibleProperty, "isbatchavail");

                var detailStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 10, 0, 0),
                    Children = { servicesRow, batchStack }
                };

                var contentStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10),
                    Children =
                    {
                        titleLabel,
                        CreateIconRow("UserIcon4.png", "instructorname", "FontRegular", Color.FromHex("#333333")),
                        CreateIconRow("placeholder.png", "classmode", "FontRegular", Color.FromHex("#333333")),
                        sizeRow,
                        CreateDivider(dividerColor),
                        infoStack,
                        CreateDivider(dividerColor),
                        detailStack
                    }
                };

                // Buttons
                var viewMoreButton = new Button
                {
                    Text = "View more",
                    FontSize = 11,
                    Margin = new Thickness(0),
                    Style = GetStyle("FontRegular"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    BorderColor = Color.FromHex("#E6E6E6"),
                    BorderWidth = 1,
                    BackgroundColor = Color.White,
                    TextColor = Color.FromHex("#017AEA")
                };
                // Inside the template the BindingContext is the list item, so the command is read
                // through the BindingContext of onlinelist. The "." binding passes the item itself
                // as the command parameter.
                viewMoreButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.Clickdetailonlinemore", source: onlinelist));
                viewMoreButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

                // Booking uses a filled red style to set it apart from the white View more button
                // beside it.
                var btnbookbatch = new Button
                {
                    Text = "Book batch",
                    FontSize = 11,
                    Margin = new Thickness(0),
                    Style = GetStyle("FontRegular"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    BorderColor = Color.FromHex("#E30045"),
                    BorderWidth = 1,
                    BackgroundColor = Color.FromHex("#E30045"),
                    TextColor = Color.White
                };
                // Bound the same way as View more, but to Clickonlinelistbuybatch, so the booking
                // command also receives the current item.
                btnbookbatch.SetBinding(Button.CommandProperty, new Binding("BindingContext.Clickonlinelistbuybatch", source: onlinelist));
                btnbookbatch.SetBinding(Button.CommandParameterProperty, new Binding("."));

                // The footer puts a divider above a right-aligned row of the two buttons. Each
                // button sits in its own horizontal stack.
                var footerStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        CreateDivider(dividerColor),
                        new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.EndAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Orientation = StackOrientation.Horizontal,
                            Padding = new Thickness(15, 3, 10, 8),
                            Children =
                            {
                                new StackLayout
                                {
                                    VerticalOptions = LayoutOptions.Start,
                                    HorizontalOptions = LayoutOptions.End,
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { viewMoreButton }
                                },
                                new StackLayout
                                {
                                    VerticalOptions = LayoutOptions.Start,
                                    HorizontalOptions = LayoutOptions.End,
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { btnbookbatch }
                                }
                            }
                        }
                    }
                };

                // The frame has zero padding, so the 10 margin of the content stack and the
                // padding of the footer set all spacing inside the card.
                var cardFrame = new Frame
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 4,
                    Padding = new Thickness(0),
                    Content = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Start,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { contentStack, footerStack }
                    }
                };

                // The bottom margin of 5 makes the gap between cards in the list.
                var itemStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 5),
                    Children = { cardFrame }
                };

                // Tapping the card runs the same command as View more, with the item as parameter,
                // so both open the item's details.
                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Clickdetailonlinemore", source: onlinelist));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                itemStack.GestureRecognizers.Add(tapGesture);

                // The card is wrapped in a ContentView so that the template factory returns a
                // single view as its root.
                return new ContentView { Content = itemStack };
            });
        }

        /// <summary>
        /// Page-level resources take priority, and the application dictionary is the fallback. A
        /// key found in neither makes the application indexer throw, and a value that is not a
        /// Style makes the cast throw.
        /// </summary>
        private Style GetStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// The path is a binding to a property of the current BindingContext, which inside the
        /// template is the list item. For example, "batchdate" shows that item's batchdate value.
        /// </summary>
        private Label CreateLabel(string path, double fontSize, string styleKey, Color textColor)
        {
            var label = new Label
            {
                FontSize = fontSize,
                Style = GetStyle(styleKey),
                TextColor = textColor
            };
            // A string path is used, so the source is whatever BindingContext the label inherits
            // when it is placed in the card.
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private StackLayout CreateIconRow(string icon, string path, string styleKey, Color textColor)
        {
            // All icon rows use font size 12. Only the style key and color vary per call.
            var label = CreateLabel(path, 12, styleKey, textColor);
            // Tail truncation combined with FillAndExpand keeps long text on one line next to the
            // icon instead of wrapping it.
            label.LineBreakMode = LineBreakMode.TailTruncation;
            label.HorizontalOptions = LayoutOptions.FillAndExpand;
            label.VerticalOptions = LayoutOptions.Center;

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new Image
                    {
                        // The string is converted implicitly to an image source by file name. The
                        // fixed 20 by 20 size keeps icons aligned no matter how large the image
                        // is.
                        Source = icon,
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Start,
                        HeightRequest = 20,
                        WidthRequest = 20
                    },
                    label
                }
            };
        }

        /// <summary>
        /// Builds one cell of the info grid, with a grey size 11 caption fixed by the caller above
        /// a bold size 12 value bound to the given path.
        /// </summary>
        private StackLayout CreateInfoColumn(string caption, string path)
        {
            var captionLabel = new Label
            {
                Text = caption,
                FontSize = 11,
                Style = GetStyle("FontRegular"),
                TextColor = Color.FromHex("#666666"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            // Only the value is bound. The caption is plain text and stays the same for every
            // item.
            var valueLabel = CreateLabel(path, 12, "FontBold", Color.FromHex("#212121"));
            valueLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            valueLabel.VerticalOptions = LayoutOptions.Start;

            return new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { captionLabel, valueLabel }
            };
        }

        /// <summary>
        /// Static because it uses no page state. It returns a new 1-unit-high line that stretches
        /// across its parent, and callers pass the color: light grey inside the card and a lighter
        /// green inside the batch card.
        /// </summary>
        private static BoxView CreateDivider(Color color)
        {
            return new BoxView
            {
                BackgroundColor = color,
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
        }

        #endregion
    }
}
