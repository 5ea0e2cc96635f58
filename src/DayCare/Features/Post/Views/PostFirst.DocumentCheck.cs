/*
 * Part of the first day-care posting page. It localizes the labels, binds a PostFirstvm built with
 * this page, and checks the document list before the user can go on. The button runs isvalid over
 * page1docs: an empty result sets the view model's NextClicked flag, and any other result is shown
 * as a toast. It also builds, in code, a list-row template whose tap runs the list's
 * selectpaidexperience command with the tapped item.
 */
using System;
using System.Net.Http.Headers;
using Refit;
using NRIApp.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.DayCare.Features.Post.ViewModels;
using Acr.UserDialogs;

namespace NRIApp.DayCare.Features.Post.Views
{
    public partial class PostFirst : ContentPage
    {
        public PostFirst()
        {
            InitializeComponent();
            this.Title = LocalizeResources.Localize("DAYCARE");
            Erly.Text = LocalizeResources.Localize("EdEreli");
            Medical.Text = LocalizeResources.Localize("meddocument");
            Black.Text = LocalizeResources.Localize("Lssms");
            nri.Text = LocalizeResources.Localize("Nri");
            Postlic.Text = LocalizeResources.Localize("Postlic");
            Nextbutton.Text = LocalizeResources.Localize("Nextbutton");

            

            BindingContext = value = new PostFirstvm(this);

        }

        private DataTemplate CreatePaidExperienceItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // The command is looked up on the list's BindingContext, not on the row's item,
                // while the "." parameter binding passes the row's own item to it.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.selectpaidexperience", source: paidexperiencelist));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var statusImage = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 20,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                statusImage.SetBinding(Image.SourceProperty, "tsetvalimg");

                var statusLabel = new Label();
                object fontRegular;
                // The FontRegular style is looked up in the page's resources first, then in the
                // application's; if neither has it, the label keeps its default style and only the
                // settings below apply.
                if (Resources.TryGetValue("FontRegular", out fontRegular)
                    || (Application.Current != null && Application.Current.Resources.TryGetValue("FontRegular", out fontRegular)))
                {
                    statusLabel.Style = (Style)fontRegular;
                }
                statusLabel.SetBinding(Label.TextProperty, "tsetval");
                statusLabel.FontSize = 14;
                statusLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                statusLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                statusLabel.TextColor = Color.FromHex("#212121");

                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Padding = new Thickness(2)
                };
                row.Children.Add(statusImage);
                row.Children.Add(statusLabel);

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(10, 5, 10, 10)
                };
                // The tap recognizer sits on the padded content stack that holds both the row and
                // its separator.
                content.GestureRecognizers.Add(tapGesture);
                content.Children.Add(row);
                content.Children.Add(separator);

                var frame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    HasShadow = false,
                    Content = content
                };

                var container = new StackLayout();
                container.Children.Add(frame);

                return new ViewCell { View = container };
            });
        }

        private void Button_Clicked(object sender, EventArgs e)
        {

            // An empty string means no document is still unticked; any other value is the message
            // to show.
            var message = isvalid();
             if (message == "")
            {
                this.value.NextClicked = true;
                BindingContext = this.value;
            }
            else
            {
                // The message is passed through AppSettings.ToastMessage, and displalytoast is
                // called with no arguments only after it is set.
                AppSettings.ToastMessage = message;
                DependencyService.Get<MessageInterface>().displalytoast();
            }


        }

        /// <summary>
        /// Returns the prompt for the first document whose type, lower-cased, is "none", after
        /// flagging that item with nerror.png and the prompt text. It returns "" when page1docs is
        /// null, empty or has no such item, and it flags only the first match per call. Example:
        /// with A of type "Yes" and B of type "NONE", B gets the error image, and its text becomes
        /// the localized "Pleasechtick" plus " B", which is returned.
        /// </summary>
        private string isvalid()
        {
            if (page1docs != null)
            {
                for(int i = 0; i < page1docs.Count; i++)
                {
                    if (page1docs[i].tsettype.ToLower() == "none")
                    {
                        page1docs[i].tsetvalimg = "nerror.png";
                        page1docs[i].tsetval = LocalizeResources.Localize("Pleasechtick")+" "+page1docs[i].tsetname;
                        return page1docs[i].tsetval;
                    }
                }
            }
                return "";
        }
    }
}
