/*
 * Builds a scrolling list of class cards entirely in code, with no XAML. The page binds its
 * ListView to the `Detail.classes` path of whatever binding context it inherits. The nested
 * template class builds a fresh card for each list item, binding each label to a property name on
 * that item. Static helpers supply the pieces the card repeats: icon rows, separators, grid cells,
 * caption rows and button holders. The only interactive binding reaches from inside a row back up
 * to the list's context to get the booking command.
 */
namespace NRIApp.LocalService.Features.Views.Listing {
    using Xamarin.Forms;

    /// <summary>The online classes of a business, one card each; its view model is the business's (ChildViewModel).</summary>
    public partial class Onlineclasses : global::Xamarin.Forms.ContentPage {

        /// <summary>
        /// No binding context is set here, so `Detail.classes` resolves only once a context is
        /// assigned from outside. Until then, or while `Detail` or `classes` is null, the list has
        /// no source and shows no rows.
        /// </summary>
        public Onlineclasses() {
            Title = "Online classes";
            // HasUnevenRows lets each row take its card's measured height instead of one fixed row
            // height. The DataTemplate calls LoadDataTemplate each time it needs a cell. One
            // ClassCardTemplate instance is shared, but every call builds new views, so no view is
            // shared between rows.
            var list = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(new ClassCardTemplate().LoadDataTemplate) };
            list.SetBinding(ListView.ItemsSourceProperty, "Detail.classes");
            Content = list;
        }

        private sealed partial class ClassCardTemplate {

            /// <summary>
            /// The nesting is root, then the card Frame, then cardContent, which holds the body and
            /// then the footer. Every binding is a path string resolved against the cell's
            /// BindingContext, which is one element of `classes`. A mistyped path shows an empty
            /// label rather than failing.
            /// </summary>
            internal object LoadDataTemplate() {
                var cell = new ViewCell();

                // The 5-unit bottom margin is the only spacing between consecutive cards.
                var root = new StackLayout {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 5)
                };

                // With zero padding on the card, the edges come from the body's margin and the
                // footer's padding. The separators can therefore run the full card width.
                var card = new Frame {
                    BackgroundColor = Color.White,
                    CornerRadius = 4F,
                    Padding = new Thickness(0)
                };

                var cardContent = new StackLayout {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                // The 10-unit margin insets everything in the body. This includes the grey details
                // panel, so its background stops 10 units short of the card edge.
                var body = new StackLayout {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10)
                };

                var titleLabel = new Label {
                    FontSize = 14,
                    TextColor = Color.FromHex("#212121"),
                    Margin = new Thickness(0, 2, 0, 2)
                };
                titleLabel.SetBinding(Label.TextProperty, "classmastertitle");
                // The style is looked up by key from the resources at run time and reapplied if
                // that resource changes. Values set locally here, such as FontSize and TextColor,
                // take precedence over the same properties in the style.
                titleLabel.SetDynamicResource(VisualElement.StyleProperty, "FontBold");
                body.Children.Add(titleLabel);

                var instructorLabel = new Label {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    TextColor = Color.FromHex("#333333"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                instructorLabel.SetBinding(Label.TextProperty, "instructorname");
                instructorLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                // The icon is loaded by file name from the app's bundled images. If no such file
                // exists, the row keeps its 20-unit slot and shows no picture.
                body.Children.Add(CreateIconRow("UserIcon4.png", instructorLabel));

                var modeLabel = new Label {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    TextColor = Color.FromHex("#333333"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                modeLabel.SetBinding(Label.TextProperty, "classmode");
                modeLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                body.Children.Add(CreateIconRow("placeholder.png", modeLabel));

                var sizeLabel = new Label {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    TextColor = Color.FromHex("#08A182"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                sizeLabel.SetBinding(Label.TextProperty, "sizeallowed");
                sizeLabel.SetDynamicResource(VisualElement.StyleProperty, "FontBold");
                // Green bold text sets the allowed size apart from the grey instructor and mode
                // rows above it.
                body.Children.Add(CreateIconRow("ItJobs.png", sizeLabel));

                body.Children.Add(CreateSeparator());

                // The negative top and bottom margins of 3 let the grey panel reach 3 units into
                // the space of its neighbours. This narrows the gap to the separators above and
                // below it.
                var detailsPanel = new StackLayout {
                    BackgroundColor = Color.FromHex("#F7F7F7"),
                    Padding = new Thickness(10),
                    Margin = new Thickness(0, -3, 0, -3)
                };

                // Four star columns split the width evenly. On a 300-unit wide body, each column
                // gets 75 units.
                var detailsGrid = new Grid();
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // Each cell picks its own column inside CreateDetailCell. The grid position comes
                // from the first argument, not from the order of these calls.
                detailsGrid.Children.Add(CreateDetailCell(0, "Experience", "classexperience"));
                detailsGrid.Children.Add(CreateDetailCell(1, "Level", "classlevels"));
                detailsGrid.Children.Add(CreateDetailCell(2, "Age", "age"));
                detailsGrid.Children.Add(CreateDetailCell(3, "Class Length", "classlength"));
                detailsPanel.Children.Add(detailsGrid);
                body.Children.Add(detailsPanel);

                body.Children.Add(CreateSeparator());

                var infoPanel = new StackLayout {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0, 10, 0, 0)
                };
                // Both caption rows give the caption a fixed width, so the bound values start at
                // the same horizontal position.
                infoPanel.Children.Add(CreateCaptionRow("Services:", "ptag"));
                infoPanel.Children.Add(CreateCaptionRow("Speaks:", "languages"));

                var schedulePanel = new StackLayout {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0, 10, 0, 0)
                };

                // With Start alignment, this horizontal row sizes the schedule frame to its
                // content instead of stretching it across the body.
                var scheduleRow = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0, 5, 0, 5)
                };

                var scheduleFrame = new Frame {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    BackgroundColor = Color.FromHex("#F7F7F7")
                };

                var scheduleContent = new StackLayout {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 5, 10, 5)
                };

                // Date, time, a separator and the price row stack in that order inside the grey
                // schedule frame.
                var dateLabel = new Label {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    TextColor = Color.FromHex("#017AEA"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                dateLabel.SetBinding(Label.TextProperty, "classdate");
                dateLabel.SetDynamicResource(VisualElement.StyleProperty, "FontBold");
                scheduleContent.Children.Add(dateLabel);

                // Unlike the other value labels, the time label has no truncation mode, so long
                // text can wrap.
                var timeLabel = new Label {
                    FontSize = 12,
                    TextColor = Color.FromHex("#666666"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                timeLabel.SetBinding(Label.TextProperty, "classtime");
                timeLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                scheduleContent.Children.Add(timeLabel);

                scheduleContent.Children.Add(CreateSeparator());

                var priceRow = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var amountLabel = new Label {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 18,
                    TextColor = Color.FromHex("#08A182"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                amountLabel.SetBinding(Label.TextProperty, "amount");
                amountLabel.SetDynamicResource(VisualElement.StyleProperty, "FontBold");
                priceRow.Children.Add(amountLabel);

                // The fixed 85-unit width bounds the seats text next to the amount. Longer text
                // wraps within that width.
                var seatsLabel = new Label {
                    WidthRequest = 85,
                    FontSize = 11,
                    TextColor = Color.FromHex("#666666"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                seatsLabel.SetBinding(Label.TextProperty, "seatsleft");
                seatsLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                priceRow.Children.Add(seatsLabel);

                scheduleContent.Children.Add(priceRow);
                scheduleFrame.Content = scheduleContent;
                scheduleRow.Children.Add(scheduleFrame);
                schedulePanel.Children.Add(scheduleRow);
                infoPanel.Children.Add(schedulePanel);
                body.Children.Add(infoPanel);

                cardContent.Children.Add(body);

                // The footer sits outside the body's 10-unit margin, so its top separator spans
                // the whole card width.
                var footer = new StackLayout {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                footer.Children.Add(CreateSeparator());

                // EndAndExpand pushes the two buttons to the right edge of the footer. The padding
                // sets the space around them.
                var buttonRow = new StackLayout {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(15, 3, 10, 8)
                };

                var calendarButton = new Button {
                    Text = "Add To Calendar",
                    FontSize = 11,
                    Margin = new Thickness(0),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    BorderColor = Color.FromHex("#E6E6E6"),
                    BorderWidth = 1,
                    BackgroundColor = Color.White,
                    TextColor = Color.FromHex("#017AEA")
                };
                calendarButton.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                // Each button is wrapped in its own holder, set to End alignment, before it joins
                // the row.
                buttonRow.Children.Add(CreateButtonHolder(calendarButton));

                var bookButton = new Button {
                    Text = "Book a Class",
                    FontSize = 11,
                    Margin = new Thickness(0),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    BorderColor = Color.FromHex("#E30045"),
                    BorderWidth = 1,
                    BackgroundColor = Color.FromHex("#E30045"),
                    TextColor = Color.White
                };
                bookButton.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                // The booking command is the list's view model's; the row's class goes with it.
                bookButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.Clickonlinelistbuybatch", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ListView))));
                // The `.` path binds to the cell's whole BindingContext, so the command gets the
                // entire list element rather than one field of it.
                bookButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                buttonRow.Children.Add(CreateButtonHolder(bookButton));

                footer.Children.Add(buttonRow);
                cardContent.Children.Add(footer);

                // The card is assembled from the inside out. The card content goes into the frame,
                // the frame into the root, and the root becomes the cell's view.
                card.Content = cardContent;
                root.Children.Add(card);
                cell.View = root;
                // The cell is returned as object because the DataTemplate's factory delegate
                // returns object.
                return cell;
            }

            /// <summary>
            /// Puts a 20-by-20 icon at the start of the row and lets the given label fill the rest.
            /// The caller has already configured the label, including its binding and style.
            /// </summary>
            private static StackLayout CreateIconRow(string icon, Label label) {
                var row = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                row.Children.Add(new Image {
                    Source = ImageSource.FromFile(icon),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 20,
                    WidthRequest = 20
                });
                row.Children.Add(label);
                return row;
            }

            /// <summary>
            /// A new BoxView is built for every call because a view can have only one parent.
            /// Reusing a single separator would move it instead of adding another line.
            /// </summary>
            private static BoxView CreateSeparator() {
                return new BoxView {
                    BackgroundColor = Color.FromHex("#E7EAEC"),
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0)
                };
            }

            /// <summary>
            /// Builds one detail cell: a fixed caption over a value bound to `path`. The cell is
            /// placed in row 0 of the given column. For example, column 2 with path "age" puts the
            /// bound age in the third quarter of the grid.
            /// </summary>
            private static StackLayout CreateDetailCell(int column, string caption, string path) {
                var cellLayout = new StackLayout {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(cellLayout, column);
                Grid.SetRow(cellLayout, 0);

                var captionLabel = new Label {
                    Text = caption,
                    FontSize = 11,
                    TextColor = Color.FromHex("#666666"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                captionLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                cellLayout.Children.Add(captionLabel);

                var valueLabel = new Label {
                    FontSize = 12,
                    TextColor = Color.FromHex("#212121"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                valueLabel.SetBinding(Label.TextProperty, path);
                valueLabel.SetDynamicResource(VisualElement.StyleProperty, "FontBold");
                cellLayout.Children.Add(valueLabel);

                return cellLayout;
            }

            /// <summary>
            /// The caption is static text, and only the value label is bound. Tail truncation keeps
            /// a long value to one line ending in an ellipsis.
            /// </summary>
            private static StackLayout CreateCaptionRow(string caption, string path) {
                var row = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                var captionLabel = new Label {
                    Text = caption,
                    WidthRequest = 85,
                    FontSize = 12,
                    TextColor = Color.FromHex("#666666"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                captionLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                row.Children.Add(captionLabel);

                var valueLabel = new Label {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    TextColor = Color.FromHex("#212121"),
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                valueLabel.SetBinding(Label.TextProperty, path);
                valueLabel.SetDynamicResource(VisualElement.StyleProperty, "FontRegular");
                row.Children.Add(valueLabel);

                return row;
            }

            /// <summary>
            /// The holder's End alignment keeps each button at its natural width against the right
            /// side, instead of stretching it across the row.
            /// </summary>
            private static StackLayout CreateButtonHolder(Button button) {
                var holder = new StackLayout {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.End,
                    Orientation = StackOrientation.Horizontal
                };
                holder.Children.Add(button);
                return holder;
            }
        }
    }
}
