/*
 * Builds, entirely in code, the visual tree for one need-list item: a card with a tappable header
 * (title and bound image), a details section with three caption/value rows and receipt buttons, a
 * separator, and a row of actions. Displayed values and most visibility flags are bound by path to
 * the item's own binding context. Every tap instead binds its command to a named property on the
 * binding context of the page element "myneedLSlist", passing the tapped item as the command
 * parameter. LoadDataTemplate composes the tree from small factory methods that share the page's
 * font-style lookup and a fixed palette.
 */
using Acr.UserDialogs;
using NRIApp.Helpers;
using NRIApp.MyNeeds.Features.Interfaces;
using NRIApp.MyNeeds.Features.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.MyNeeds.Features.Views
{
    public partial class MyNeeds : ContentPage
    {
        /// <summary>
        /// Holds only the owning page; each LoadDataTemplate call builds new, independent elements,
        /// so one instance can produce any number of item trees.
        /// </summary>
        private sealed class NeedListItemTemplate
        {
            /// <summary>
            /// Shared by every tree this class builds; changing one recolors all cards and buttons.
            /// </summary>
            private static readonly Color CardColor = Color.FromHex("#F5F5F5");
            private static readonly Color ButtonColor = Color.FromHex("#F7F7F7");
            private static readonly Color DarkTextColor = Color.FromHex("#212121");
            private static readonly Color CaptionTextColor = Color.FromHex("#878787");
            private static readonly Color ButtonTextColor = Color.FromHex("#333333");
            private static readonly Color ResponseTextColor = Color.FromHex("#3492FD");
            private static readonly Color SeparatorColor = Color.FromHex("#E7EAEC");

            /// <summary>
            /// Used for two things: finding the list element whose binding context supplies the
            /// commands, and resolving the "FontRegular" style from its resources.
            /// </summary>
            private readonly MyNeeds page;

            public NeedListItemTemplate(MyNeeds page)
            {
                this.page = page;
            }

            internal object LoadDataTemplate()
            {
                // Looked up once per call and passed to every tap, so all commands resolve against
                // this element's BindingContext rather than the item being displayed.
                var needList = page.FindByName<object>("myneedLSlist");

                var header = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(10)
                };
                // Tapping anywhere in the header runs ExpandLSAdDetails with the tapped item as
                // its parameter.
                header.GestureRecognizers.Add(CreateTap("ExpandLSAdDetails", needList));

                var titleLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = GetFontRegularStyle(),
                    FontSize = 14,
                    TextColor = DarkTextColor,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                titleLabel.SetBinding(Label.TextProperty, "title");
                header.Children.Add(titleLabel);

                var expandImage = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 14,
                    WidthRequest = 14
                };
                // The image source comes from the item's LSAdimg value rather than a fixed file,
                // so the item decides which picture the header shows.
                expandImage.SetBinding(Image.SourceProperty, "LSAdimg");
                header.Children.Add(expandImage);

                var details = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10)
                };
                // Nothing in this template toggles the details' visibility; it changes only when
                // the item's LSNeedData value changes, for example through the header's command.
                details.SetBinding(VisualElement.IsVisibleProperty, "LSNeedData");
                details.Children.Add(CreateDetailRow("Posted Date", "addate"));
                details.Children.Add(CreateDetailRow("Location ", "location"));
                details.Children.Add(CreateDetailRow("Adtype", "adtype"));

                var receiptButtons = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0, 5, 0, 5)
                };
                receiptButtons.Children.Add(CreateReceiptButton("ViewreceiptAdTap", "View Receipt", needList));
                receiptButtons.Children.Add(CreateReceiptButton("SendreceiptAdTap", "Send Receipt Mail", needList));
                // Unlike the two receipt buttons before it, this one carries its own visibility
                // binding, so the item can hide it while the others stay shown whenever the
                // details are.
                var verifyMailButton = CreateReceiptButton("SendmailverifyTap", "Send Verify Mail", needList);
                verifyMailButton.SetBinding(VisualElement.IsVisibleProperty, "sendverificationmailvisible");
                receiptButtons.Children.Add(verifyMailButton);

                // Three buttons in a horizontal scroll, so they stay reachable when their combined
                // width exceeds the card.
                var receiptScroll = new ScrollView
                {
                    Orientation = ScrollOrientation.Horizontal,
                    Padding = new Thickness(0),
                    Content = receiptButtons
                };

                var receiptArea = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 5, 0, 0)
                };
                receiptArea.Children.Add(receiptScroll);
                details.Children.Add(receiptArea);

                // A 1-unit-high line between the details and the action row.
                var separator = new BoxView
                {
                    BackgroundColor = SeparatorColor,
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0)
                };

                var actions = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 10, 10, 15)
                };
                // The responses block comes first; the seven actions after it are each shown or
                // hidden by their own flag on the item, so the item decides which combination
                // appears.
                actions.Children.Add(CreateResponses(needList));
                actions.Children.Add(CreateAction("enablevisible", "EnableAdTap", "EyeActive.png", "Enable", needList));
                actions.Children.Add(CreateAction("disablevisible", "DisableAdTap", "EyeDisable.png", "Disable", needList));
                actions.Children.Add(CreateAction("editvisible", "EditAdTap", "EditIcon.png", "Edit", needList));
                actions.Children.Add(CreateAction("renewvisible", "RenewPaymentAdTap", "renew.png", "Renew", needList));
                actions.Children.Add(CreateAction("upgradevisible", "RenewAdTap", "upgrade.png", "Upgrade", needList));
                actions.Children.Add(CreateAction("paymentvisible", "CPaymentTap", "EditIcon.png", "Complete Your Payment", needList));
                // The null command name makes CreateAction skip the tap recognizer, so this entry
                // is display-only text with an icon.
                actions.Children.Add(CreateAction("nooptionvisible", null, "SadSmile.png", "No options available for this ad", needList));

                var body = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White
                };
                body.Children.Add(details);
                body.Children.Add(separator);
                body.Children.Add(actions);

                var cardContent = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // Hiding this hides both header and body together; the surrounding Frame and
                // container are not bound and stay in the tree.
                cardContent.SetBinding(VisualElement.IsVisibleProperty, "AdTitlevisible");
                cardContent.Children.Add(header);
                cardContent.Children.Add(body);

                var card = new Frame
                {
                    CornerRadius = 4f,
                    Padding = new Thickness(0),
                    BackgroundColor = CardColor,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Content = cardContent
                };

                // The 10-unit left, right and bottom margin spaces consecutive cards apart and off
                // the screen edges.
                var container = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 0, 10, 10)
                };
                container.Children.Add(card);

                return new ContentView { Content = container };
            }

            /// <summary>
            /// Checks the page's resources first, then the application's, so a page-level
            /// "FontRegular" wins over an application-wide one. Returns null when neither defines
            /// the key or the value is not a Style, leaving labels with default styling. FontSize
            /// and TextColor set directly on each label still apply, because local values take
            /// precedence over style setters.
            /// </summary>
            private Style GetFontRegularStyle()
            {
                object style;
                if (page.Resources != null && page.Resources.TryGetValue("FontRegular", out style))
                    return style as Style;
                if (Application.Current != null && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue("FontRegular", out style))
                    return style as Style;
                return null;
            }

            /// <summary>
            /// Binds the command to "BindingContext." plus the name against needList; for example
            /// "ViewreceiptAdTap" becomes the path "BindingContext.ViewreceiptAdTap" on that
            /// element. Static because it touches no instance state.
            /// </summary>
            private static TapGestureRecognizer CreateTap(string commandName, object needList)
            {
                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext." + commandName, source: needList));
                // A "." path with no explicit source binds to the recognizer's own binding
                // context, which it takes from the element it is attached to, so the command
                // receives the displayed item.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                return tap;
            }

            /// <summary>
            /// The caption has a fixed 100-unit width, so the values of all rows start at the same
            /// horizontal position regardless of caption length.
            /// </summary>
            private StackLayout CreateDetailRow(string caption, string valuePath)
            {
                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                row.Children.Add(new Label
                {
                    Text = caption,
                    Style = GetFontRegularStyle(),
                    FontSize = 14,
                    TextColor = CaptionTextColor,
                    HorizontalOptions = LayoutOptions.Start,
                    WidthRequest = 100,
                    VerticalOptions = LayoutOptions.Start
                });

                var valueLabel = new Label
                {
                    Style = GetFontRegularStyle(),
                    FontSize = 14,
                    TextColor = DarkTextColor,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                // Unlike the caption, which is fixed text, the value is resolved from valuePath
                // against the item, for example "addate" for the posted date.
                valueLabel.SetBinding(Label.TextProperty, valuePath);
                row.Children.Add(valueLabel);

                return row;
            }

            /// <summary>
            /// A Frame styled as a button; the tap is attached to the whole frame, so taps on its
            /// padding as well as on the label trigger the command.
            /// </summary>
            private Frame CreateReceiptButton(string commandName, string text, object needList)
            {
                var content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 5, 10, 5)
                };
                // Tail truncation keeps long captions on one line inside the horizontally
                // scrolling row.
                content.Children.Add(new Label
                {
                    Text = text,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 12,
                    Style = GetFontRegularStyle(),
                    TextColor = ButtonTextColor,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                });

                var button = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    BackgroundColor = ButtonColor,
                    Content = content
                };
                button.GestureRecognizers.Add(CreateTap(commandName, needList));
                return button;
            }

            /// <summary>
            /// The tap is placed on the outer layout, so tapping either the icon or the count runs
            /// ResponseAdTap with the item.
            /// </summary>
            private StackLayout CreateResponses(object needList)
            {
                var responses = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                responses.GestureRecognizers.Add(CreateTap("ResponseAdTap", needList));

                var inner = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                inner.Children.Add(new Image
                {
                    Source = "MessageIcon.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 20,
                    WidthRequest = 20
                });

                var countLabel = new Label
                {
                    FontSize = 12,
                    Style = GetFontRegularStyle(),
                    TextColor = ResponseTextColor,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                // Shows whatever the item's "responses" value holds next to the fixed message
                // icon; no formatting is applied.
                countLabel.SetBinding(Label.TextProperty, "responses");
                inner.Children.Add(countLabel);

                responses.Children.Add(inner);
                return responses;
            }

            /// <summary>
            /// Builds one icon-and-label action whose visibility is bound to visiblePath; a tap
            /// recognizer for commandName is added only when it is not null.
            /// </summary>
            private StackLayout CreateAction(string visiblePath, string commandName, string icon, string text, object needList)
            {
                var action = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start
                };
                action.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
                if (commandName != null)
                    action.GestureRecognizers.Add(CreateTap(commandName, needList));

                action.Children.Add(new Image
                {
                    Source = icon,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 16,
                    WidthRequest = 16
                });

                // The 10-unit right margin is the only spacing between this action and the next
                // one in the row.
                action.Children.Add(new Label
                {
                    Text = text,
                    FontSize = 12,
                    Style = GetFontRegularStyle(),
                    TextColor = CaptionTextColor,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 0, 10, 0)
                });

                return action;
            }
        }
    }
}
