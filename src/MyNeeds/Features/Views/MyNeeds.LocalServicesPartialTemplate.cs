/*
 * Builds, in code, the visual tree for one item of a local-services needs list: a card with a
 * tappable title row and a body holding detail rows and action links. LoadDataTemplate assembles
 * the tree and calls CreateDetailRow and CreateAction for the repeated rows. Each label gets its
 * style through FontRegular, and each command binding gets its source through FindByName. Both of
 * those resolve XAML markup extensions through ProvideValue, whose lookup chain is the element
 * followed by the entries of parentValues. Visibility of the card, the body and two actions
 * follows values on each item, while commands come from the BindingContext of named elements.
 */
using NRIApp.MyNeeds.Features.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace NRIApp.MyNeeds.Features.Views
{
    public partial class MyNeeds : ContentPage
    {
        private sealed partial class LocalServicesPartialItemTemplate
        {
            internal object LoadDataTemplate()
            {
                var titleTap = new TapGestureRecognizer();
                // The source is the element named "myneedLSlist", so the path reads the command
                // from that element's BindingContext rather than from the item.
                titleTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ExpandLSAdDetails", source: FindByName("myneedLSlist", titleTap)));
                // The path "." passes the whole item as the command parameter, so one shared
                // command can tell which card was tapped.
                titleTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var titleLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 14,
                    TextColor = Color.FromHex("#212121"),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                titleLabel.SetBinding(Label.TextProperty, "title");
                titleLabel.Style = FontRegular(titleLabel);

                var titleImage = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 14,
                    WidthRequest = 14
                };
                // The icon beside the title comes from the item's LSAdimg value, so each item
                // decides which image shows.
                titleImage.SetBinding(Image.SourceProperty, "LSAdimg");

                var titleLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(10)
                };
                // The gesture sits on the padded row rather than on the label, so a tap anywhere
                // on the title or its icon fires the command.
                titleLayout.GestureRecognizers.Add(titleTap);
                titleLayout.Children.Add(titleLabel);
                titleLayout.Children.Add(titleImage);

                var detailsLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10)
                };
                // Each row pairs a fixed caption with a value bound to the item, and the rows
                // appear in this order.
                detailsLayout.Children.Add(CreateDetailRow("Primary tag", "primarytag"));
                detailsLayout.Children.Add(CreateDetailRow("Tag", "tag"));
                detailsLayout.Children.Add(CreateDetailRow("Location ", "streetname"));

                var separator = new BoxView
                {
                    BackgroundColor = Color.FromHex("#E7EAEC"),
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0)
                };

                var actionsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 10, 10, 15)
                };
                // Both "Select Package" and "Finish listing" run the same PartialPaymentTap
                // command. Only their visibility flags differ, so the item's paymentvisible and
                // finishlistvisible values decide which of them shows.
                actionsLayout.Children.Add(CreateAction("paymentvisible", "BindingContext.PartialPaymentTap", "Select Package"));
                actionsLayout.Children.Add(CreateAction("finishlistvisible", "BindingContext.PartialPaymentTap", "Finish listing"));
                // Remove has no visibility flag and shows whenever the card is open.
                actionsLayout.Children.Add(CreateAction(null, "BindingContext.PartialadremoveTap", "Remove"));

                var bodyLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White
                };
                // When LSNeedData is false the body is hidden but the title row stays, so the card
                // shrinks to its title.
                bodyLayout.SetBinding(VisualElement.IsVisibleProperty, "LSNeedData");
                bodyLayout.Children.Add(detailsLayout);
                bodyLayout.Children.Add(separator);
                bodyLayout.Children.Add(actionsLayout);

                var cardLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // When AdTitlevisible is false, everything inside the frame is hidden, including
                // the title row.
                cardLayout.SetBinding(VisualElement.IsVisibleProperty, "AdTitlevisible");
                cardLayout.Children.Add(titleLayout);
                cardLayout.Children.Add(bodyLayout);

                var frame = new Frame
                {
                    CornerRadius = 4,
                    Padding = new Thickness(0),
                    BackgroundColor = Color.FromHex("#F5F5F5"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Content = cardLayout
                };

                var outerLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 0, 10, 10)
                };
                outerLayout.Children.Add(frame);

                // The layout is wrapped in a ContentView, which is returned as the template's root
                // object.
                return new ContentView { Content = outerLayout };
            }

            /// <summary>
            /// The caption is literal text with a fixed width of 100, so values in consecutive rows
            /// start in the same column. Only the value label is bound, to valuePath on the item.
            /// </summary>
            private StackLayout CreateDetailRow(string caption, string valuePath)
            {
                var captionLabel = new Label
                {
                    Text = caption,
                    FontSize = 14,
                    TextColor = Color.FromHex("#878787"),
                    HorizontalOptions = LayoutOptions.Start,
                    WidthRequest = 100,
                    VerticalOptions = LayoutOptions.Start
                };
                captionLabel.Style = FontRegular(captionLabel);

                var valueLabel = new Label
                {
                    FontSize = 14,
                    TextColor = Color.FromHex("#212121"),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                valueLabel.SetBinding(Label.TextProperty, valuePath);
                valueLabel.Style = FontRegular(valueLabel);

                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                row.Children.Add(captionLabel);
                row.Children.Add(valueLabel);
                return row;
            }

            /// <summary>
            /// If visiblePath is null, no visibility binding is set, so the action shows whenever
            /// the body does. Commands here come from the element named "myneedLSpartiallist", not
            /// the list used by the title tap.
            /// </summary>
            private StackLayout CreateAction(string visiblePath, string commandPath, string text)
            {
                var action = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start
                };
                if (visiblePath != null)
                    action.SetBinding(VisualElement.IsVisibleProperty, visiblePath);

                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding(commandPath, source: FindByName("myneedLSpartiallist", tap)));
                // As with the title tap, the item itself is the parameter, so a shared command
                // knows which entry the action belongs to.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                action.GestureRecognizers.Add(tap);

                // Every action shows the same EditIcon.png, whatever its text.
                action.Children.Add(new Image
                {
                    Source = "EditIcon.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 16,
                    WidthRequest = 16
                });

                var label = new Label
                {
                    Text = text,
                    FontSize = 12,
                    TextColor = Color.FromHex("#878787"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 0, 10, 0)
                };
                label.Style = FontRegular(label);
                action.Children.Add(label);
                return action;
            }

            private Style FontRegular(VisualElement element)
            {
                // ProvideValue returns object, so the cast throws if the "FontRegular" resource is
                // not a Style.
                return (Style)ProvideValue(new StaticResourceExtension { Key = "FontRegular" }, element, VisualElement.StyleProperty);
            }

            private object FindByName(string name, object target)
            {
                // The target property is the Source property of BindingExtension, because the
                // resolved reference is used as a binding source rather than set on the target
                // object itself.
                return ProvideValue(new ReferenceExtension { Name = name }, target, typeof(BindingExtension).GetProperty("Source"));
            }

            private object ProvideValue(IMarkupExtension extension, object target, object targetProperty)
            {
                // For example, with three entries in parentValues, targets has four slots: the
                // element at index 0 and the parent values copied, in order, into indexes 1 to 3.
                var targets = new object[parentValues.Length + 1];
                targets[0] = target;
                Array.Copy(parentValues, 0, targets, 1, parentValues.Length);
                var serviceProvider = new XamlServiceProvider();
                // A new provider is built on every call and carries the whole chain, so an
                // extension can search outward from the element through the later entries.
                serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(targets, targetProperty));
                return extension.ProvideValue(serviceProvider);
            }
        }
    }
}
