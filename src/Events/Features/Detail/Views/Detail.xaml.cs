/*
 * Shows one event's detail page. The constructor builds the list templates and, given list data,
 * fills the timing chips and chooses the register or buy button. It then starts a ticket download
 * that keeps running after the constructor returns. When tickets arrive, Loadhttptickets fills the
 * ticket list, the description web view and the FAQ and terms lists, and works out the column
 * widths that Showtickets uses later. Choosing a ticket type calls Showtickets, which builds one
 * quantity row per allowed attendee with plus and minus taps. Each accepted tap calls Recount,
 * which sums the rows and hands the total to the view model.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using NRIApp.Helpers;
using NRIApp.Events.Core;
using NRIApp.Events.Features.List.Models;
using NRIApp.Events.Features.Detail.Models;
using NRIApp.Events.Features.Detail.ViewModels;

using NRIApp.Helpers.DependencyServices;
using Xamarin.Forms.Xaml;
using Plugin.Share;
using System.ComponentModel;
using NRIApp.Events.Models;
using NRIApp.Events.Resx;

namespace NRIApp.Events.Features.Detail.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Detail : ContentPage
    {
        #region Properties
        /// <summary>
        /// The event passed in from the list. It is set only when the constructor gets non-null
        /// data, and LoadMultiTimeData and Loadhttptickets run only in that case.
        /// </summary>
        private EventListResultCollection eventListRes { get; set; }

        private EventDetailResultCollection EventDetailData { get; set; }

        /// <summary>
        /// Ticket types for this event, filled by Loadhttptickets in the same order as
        /// eventticketlist's items, so Showtickets can index it by the list's SelectedIndex.
        /// </summary>
        private List<EventTicketResultCollection> eventTicketRes { get; set; }
        private NRIApp.Events.Features.Detail.Models.Geometry geometry { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// isRegister picks between the register and buy buttons. A null tempEventData still gives
        /// a page with a view model and FAQ and terms templates, but no ticket load, no timings and
        /// no button choice.
        /// </summary>
        public Detail(EventListResultCollection tempEventData, bool isRegister)
        {
            InitializeComponent();
            // The view model gets the page and the event before any template is built. Later code
            // casts BindingContext back to DetailViewModel.
            BindingContext = new DetailViewModel(this) { Event = tempEventData };
            faqdata.ItemTemplate = CreateFaqItemTemplate();
            terms.ItemTemplate = CreateTermTemplate();

            if (tempEventData != null)
            {
                this.eventListRes = tempEventData;
                // Each timing item is a plain string, so the label binds to the item itself with
                // the "." path. LoadMultiTimeData supplies these strings.
                eventmultitimelist.DataTemplate = new DataTemplate(() =>
                {
                    Label lblTitle = new Label();
                    lblTitle.Style = (Style)Application.Current.Resources["FontRegular"];
                    lblTitle.SetBinding(Label.TextProperty, ".");
                    lblTitle.FontSize = 10;
                    lblTitle.TextColor = Color.FromRgb(86, 86, 86);
                    lblTitle.LineBreakMode = LineBreakMode.NoWrap;
                    lblTitle.HorizontalOptions = LayoutOptions.Start;
                    lblTitle.VerticalOptions = LayoutOptions.Center;

                    Frame frmTitle = new Frame();
                    frmTitle.HasShadow = false;
                    frmTitle.CornerRadius = 2;
                    frmTitle.BackgroundColor = Color.FromRgb(230, 229, 229);
                    frmTitle.Margin = new Thickness(0, 0, 15, 0);
                    frmTitle.Padding = new Thickness(10, 10, 10, 10);
                    frmTitle.Content = lblTitle;

                    StackLayout stkMainView = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Padding = new Thickness(10, 10, 10, 10),
                        Children = {
                        frmTitle,
                        }
                    };

                    ContentView cview = new ContentView();
                    cview.Content = stkMainView;

                    return cview;

                });

                // First version of the ticket template: the item's date and time properties, one
                // above the other, inside a white frame. It is wrapped again a few lines below.
                eventticketlist.DataTemplate = new DataTemplate(() =>
                {

                    Label lblTitle = new Label();
                    lblTitle.Style = (Style)Application.Current.Resources["FontRegular"];
                    lblTitle.FontSize = 14;
                    lblTitle.SetBinding(Label.TextProperty, "date");
                    lblTitle.TextColor = Color.FromRgb(86, 86, 86);
                    lblTitle.HorizontalOptions = LayoutOptions.Start;
                    lblTitle.VerticalOptions = LayoutOptions.Start;


                    Label lnkShowMoreTime = new Label();
                    lnkShowMoreTime.Style = (Style)Application.Current.Resources["FontRegular"];
                    lnkShowMoreTime.TextColor = Color.FromRgb(1, 122, 234);
                    lnkShowMoreTime.SetBinding(Label.TextProperty, "time");
                    lnkShowMoreTime.LineBreakMode = LineBreakMode.TailTruncation;
                    lnkShowMoreTime.FontSize = 12;
                    lnkShowMoreTime.TextColor = Color.FromRgb(136, 136, 136);
                    lnkShowMoreTime.HorizontalOptions = LayoutOptions.Start;
                    lnkShowMoreTime.VerticalOptions = LayoutOptions.Center;

                    StackLayout stkMainView = new StackLayout()
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 5, 10, 10),
                        VerticalOptions = LayoutOptions.Start,
                        Children = { lblTitle, lnkShowMoreTime }
                    };

                    Frame frmrate = new Frame();
                    frmrate.Margin = new Thickness(5, 0, 5, 0);
                    frmrate.Padding = new Thickness(0, 0, 0, 0);
                    frmrate.BackgroundColor = Color.White;
                    frmrate.Content = stkMainView;

                    ContentView cview = new ContentView();
                    cview.Content = frmrate;

                    return cview;

                });
                // Below the date and time, each ticket type's card: prices, availability and its
                // quantity selector.
                var dateTimeTemplate = eventticketlist.DataTemplate;
                // The template is read into a local before it is replaced, so the new factory
                // calls the earlier one. Reading eventticketlist.DataTemplate inside the lambda
                // would return this new template and make it call itself.
                eventticketlist.DataTemplate = new DataTemplate(() => new StackLayout { Children = { (View)dateTimeTemplate.CreateContent(), CreateTicketTemplate() } });

            }
            this.originReport = 0;

            if (eventListRes != null)
            {
                LoadMultiTimeData();

                // A free event shows the register button, any other the buy button.
                isFreeEvent = isRegister;
                {
                    btnregister.IsVisible = isFreeEvent;
                    btnbuytickets.IsVisible = !isFreeEvent;
                    // Loadhttptickets is async void, so the constructor does not wait for it. The
                    // page shows before the tickets, description, FAQ and terms arrive, and
                    // exceptions thrown inside it do not reach this caller.
                    Loadhttptickets(eventListRes.Eventid, Constants.useremailid);
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Shows a row of timing chips only for an event with no parent event and no sessions,
        /// where Sessions is null or "N" after trimming, so " N " also counts. Otherwise it hides
        /// both the chips and their toggle. With no timings at all it changes nothing.
        /// </summary>
        private void LoadMultiTimeData()
        {
            if (eventListRes.Multiple_timings.Count > 0)
            {
                if ((eventListRes.Parenteventid == null || eventListRes.Parenteventid == "") && (eventListRes.Sessions == null || eventListRes.Sessions.Trim() == "N"))
                {
                    // Only the first timing's Description is used, split on commas: "Sat 10am,Sun
                    // 2pm" gives two chips. Spaces after the commas stay in the chip text.
                    eventmultitimelist.ItemsSource = eventListRes.Multiple_timings[0].Description.Split(',');
                    rowdropdown.IsVisible = true;
                    // The toggle's text records the state. "up" means the chips are showing, so a
                    // tap hides them and sets "down"; any other text shows them and sets "up". The
                    // handler is added each time this method runs, which is once, from the
                    // constructor.
                    rowdropdown.Clicked += (sender, e) => {
                        var item = (Button)sender;
                        if (item.Text == "up")
                        {
                            eventmultitimelist.IsVisible = false;
                            item.Text = "down";
                        }
                        else
                        {
                            eventmultitimelist.IsVisible = true;
                            item.Text = "up";
                        }

                    };
                }
                else
                {
                    rowdropdown.IsVisible = false;
                    eventmultitimelist.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Fetches tickets for the event and user, then fills everything that depends on the
        /// result. If the service returns null, only IsBusy changes, and the description, FAQ,
        /// terms and widths stay unset.
        /// </summary>
        async void Loadhttptickets(string Event_Id, string userID)
        {           
            IsBusy = true;
            var TicketData = await DataService.GetEventTickets(Event_Id, userID);
            if (TicketData != null)
            {
                this.eventTicketRes = TicketData.TicketList;

                // A non-empty list shows the ticket frame and the list. A null or empty one shows
                // the no-tickets text and hides both frames.
                if (this.eventTicketRes != null && eventTicketRes.Count > 0)
                {
                    frmaenoticket1.IsVisible = true;
                    frmaenoticket.IsVisible = false;
                    isNoticketresult.IsVisible = false;
                    eventticketlist.ItemsSource = eventTicketRes;

                    // Showtickets expects the command parameter as a string and builds quantity
                    // rows only for "0".
                    eventticketlist.SelectedCommand = new Command(details => { Showtickets((string)details); });
                }
                else
                {
                    isNoticketresult.IsVisible = true;
                    isNoticketresult.Text = Resource.NoTickectsAvailable;
                    frmaenoticket1.IsVisible = false;
                    frmaenoticket.IsVisible = false;
                }

                // The web view is set only for a non-empty description. When fee content exists,
                // its tags are stripped and it is appended under a bold Registration Fee heading.
                // BaseUrl comes from the platform's IBaseUrl service, so relative references in
                // the HTML resolve against it.
                if (eventListRes != null && eventListRes.Dsc != "" && eventListRes.Dsc != null)
                {
                    if (eventListRes.Registration_Fee_Content != null)
                    {

                        webview.Source = new HtmlWebViewSource()
                        {
                            Html = eventListRes.Dsc + "<br/><br/>" + "<b style='color:#008ee6'>" + "Registration Fee" + "</b>" + "<br/>" + Extensions.RemoveHTMLTags(eventListRes.Registration_Fee_Content),                            
                            BaseUrl = DependencyService.Get<IBaseUrl>().Get()
                        };
                    }
                    else
                    {
                        webview.Source = new HtmlWebViewSource()
                        {
                            Html = eventListRes.Dsc,                          
                            BaseUrl = DependencyService.Get<IBaseUrl>().Get()
                        };
                    }
                }

                // The FAQ and terms block hides only when both lists are null. If either list is
                // non-null but empty, the block stays visible while that list hides itself below.
                if (eventListRes.Faq == null && eventListRes.Terms == null)
                {
                    basicDetails1.IsVisible = false;                    
                }
                    
                else
                    basicDetails1.IsVisible = true;

                if (eventListRes.Faq != null)
                {
                    if (eventListRes.Faq.Count > 0)
                    {
                        faqdata.ItemsSource = eventListRes.Faq;
                    }
                    else
                        faqdata.IsVisible = false;
                }
                else
                    faqdata.IsVisible = false;

                if (eventListRes.Terms != null)
                {
                    if (eventListRes.Terms.Count > 0)
                    {
                        terms.ItemsSource = eventListRes.Terms;
                    }
                    else
                        terms.IsVisible = false;
                }
                else
                    terms.IsVisible = false;

                // These are column widths for the quantity rows, as shares of the content width
                // less 10: 5, 43, 10, 30 and 12 percent, which add to 100. With contentlayout 370
                // wide, width6 is 360, giving 18, 154.8, 36, 108 and 43.2. Showtickets reads
                // width1, width2, width3 and width6. The command above is set in the same
                // continuation, so no tap runs before these are assigned.
                width6 = (contentlayout.Width - 10);
                width1 = (width6 / 100) * 5;
                width2 = (width6 / 100) * 43;
                width3 = (width6 / 100) * 10;
                width4 = (width6 / 100) * 30;
                width5 = (width6 / 100) * 12;
            }
            // IsBusy is cleared on both the null and the non-null result paths.
            IsBusy = false;
        }

        /// <summary>
        /// For "0" with a selected ticket type, rebuilds rateflowlayout as one row per attendee
        /// slot, numbered 1 to attendees. With attendees 3 there are three rows, each with its own
        /// count. Any other parameter hides the quantity frame and the no-tickets text.
        /// </summary>
        async void Showtickets(string position)
        {

            int TotalCount = 0;
            if (position == "0")
            {
                if (eventticketlist.SelectedIndex >= 0)
                {
                    TotalCount = 1;
                    int tappos = eventticketlist.SelectedIndex;
                    if (eventTicketRes[tappos].attendees > 0)
                    {
                        // Old rows are removed first, when the type allows at least one attendee,
                        // so choosing a type again starts every count at zero instead of adding
                        // more rows.
                        rateflowlayout.Children.Clear();
                        int Qty = 0;
                        for (int i = 1; i <= eventTicketRes[tappos].attendees; i++)
                        {
                            Label numberLabel = new Label();
                            numberLabel.HorizontalTextAlignment = TextAlignment.Center;
                            numberLabel.FontSize = 14;
                            numberLabel.TextColor = Color.FromRgb(255, 255, 255);
                            numberLabel.Text = ((i)).ToString();

                            Frame separator = new Frame();
                            separator.BackgroundColor = Color.FromRgb(193, 194, 195);
                            separator.HeightRequest = 1;
                            separator.Padding = new Thickness(0, 0, 0, 0);
                            separator.CornerRadius = 0.2f;
                            separator.HasShadow = false;
                            separator.WidthRequest = width6;
                            separator.VerticalOptions = LayoutOptions.End;

                            Grid numberGrid = new Grid();
                            numberGrid.WidthRequest = width1;
                            numberGrid.Padding = new Thickness(5, 5, 5, 5);
                            numberGrid.Children.Add(numberLabel);

                            Frame numberFrame = new Frame();
                            numberFrame.Padding = new Thickness(0, 0, 0, 0);
                            numberFrame.HasShadow = false;
                            numberFrame.CornerRadius = 5f;
                            numberFrame.HorizontalOptions = LayoutOptions.Start;
                            numberFrame.Content = numberGrid;
                            numberFrame.BackgroundColor = Color.FromRgb(1, 122, 234);

                            Label amountLabel = new Label();
                            amountLabel.YAlign = TextAlignment.Center;
                            // Amount binds through rowLayout's BindingContext, which is set to the
                            // chosen ticket type further down, so every row shows the same amount.
                            amountLabel.SetBinding(Label.TextProperty, "Amount");
                            amountLabel.FontSize = 14;
                            amountLabel.HorizontalTextAlignment = TextAlignment.Start;
                            amountLabel.TextColor = Color.FromRgb(118, 118, 118);

                            Grid amountGrid = new Grid();
                            amountGrid.Padding = new Thickness(5, 5, 5, 5);
                            amountGrid.WidthRequest = width2;
                            amountGrid.VerticalOptions = LayoutOptions.Start;
                            amountGrid.Children.Add(amountLabel);

                            Frame amountFrame = new Frame();
                            amountFrame.Padding = new Thickness(0, 0, 0, 0);
                            amountFrame.HasShadow = false;
                            amountFrame.CornerRadius = 5f;
                            amountFrame.HorizontalOptions = LayoutOptions.Center;
                            amountFrame.WidthRequest = width2;
                            amountFrame.Content = amountGrid;
                            amountFrame.BackgroundColor = Color.Transparent;

                            // Text holds the accepted count and ClassId the pending one. Both
                            // start at "0", and the tap handlers change ClassId first and copy it
                            // to Text only when it passes the checks.
                            Label qtyLabel = new Label();
                            qtyLabel.HorizontalTextAlignment = TextAlignment.Center;
                            qtyLabel.Text = "0";
                            qtyLabel.ClassId = "0";
                            qtyLabel.FontSize = 16;
                            qtyLabel.TextColor = Color.FromRgb(1, 122, 234);

                            Grid qtyGrid = new Grid();
                            qtyGrid.Padding = new Thickness(0, 5, 0, 5);
                            qtyGrid.WidthRequest = width3;
                            qtyGrid.Children.Add(qtyLabel);

                            Frame qtyFrame = new Frame();
                            qtyFrame.Padding = new Thickness(0, 0, 0, 0);
                            qtyFrame.HasShadow = false;
                            qtyFrame.CornerRadius = 5f;
                            qtyFrame.WidthRequest = width3;
                            qtyFrame.HorizontalOptions = LayoutOptions.Start;
                            qtyFrame.Content = qtyGrid;
                            qtyFrame.BackgroundColor = Color.White;
                            qtyFrame.BorderColor = Color.FromRgb(234, 234, 234);


                            Label plusLabel = new Label();
                            plusLabel.HorizontalTextAlignment = TextAlignment.Center;
                            plusLabel.Text = "+";
                            plusLabel.FontSize = 20;
                            plusLabel.TextColor = Color.FromRgb(136, 136, 136);

                            // The recognizer is attached to plusLabel, so the sender is plusLabel
                            // and the + branch runs on each tap. plusLabel.ClassId then holds the
                            // new pending count.
                            TapGestureRecognizer plusTap = new TapGestureRecognizer();
                            plusTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                            // Counts are kept as strings in ClassId. Convert on a null string
                            // gives 0, so an unset ClassId counts as zero. The counters change
                            // only when qtyLabel.ClassId is not null.
                            plusTap.Tapped += (s, e) =>
                            {
                                if (qtyLabel.ClassId != null)
                                {
                                    Label tappedLabel = (s as Label);
                                    if (tappedLabel.Text == "+")
                                    {
                                        qtyLabel.ClassId = (Convert.ToInt32(qtyLabel.ClassId) + 1).ToString();
                                        tappedLabel.ClassId = qtyLabel.ClassId;
                                    }
                                    else
                                    {
                                        qtyLabel.ClassId = (Convert.ToInt32(qtyLabel.ClassId) - 1).ToString();
                                        tappedLabel.ClassId = (Convert.ToInt32(qtyLabel.ClassId) - 1).ToString();
                                    }
                                }
                                // The pending count, copied into plusLabel.ClassId above, is
                                // checked against the ticket type's attendee limit, and a rejected
                                // value is rolled back to the shown Text. With attendees 2 and a
                                // count of 2, the next tap makes 3, fails and returns to 2.
                                if (Convert.ToInt16(plusLabel.ClassId) > Convert.ToInt16(eventTicketRes[tappos].attendees))
                                {
                                    qtyLabel.ClassId = qtyLabel.Text;
                                    TicketQtyError();
                                }
                                else if (Convert.ToInt16(qtyLabel.ClassId) < 0)
                                {
                                    qtyLabel.ClassId = qtyLabel.Text;
                                    TicketQtyError();
                                }
                                else
                                {
                                    qtyLabel.Text = qtyLabel.ClassId;
                                    // After an accepted change, the view model's chosen list is
                                    // cleared and all rows are summed once for each row after the
                                    // first. If the total across rows exceeds attendees, the row
                                    // just tapped drops to 0. With attendees 2 and rows at 2 and
                                    // 0, a tap on the second row makes the sum 3, so that row
                                    // resets to 0 and the error shows.
                                    var viewModel = (DetailViewModel)this.BindingContext;

                                    viewModel.LisAtEventType.Clear();
                                    for (int i1 = 0; i1 < rateflowlayout.Children.Count; i1++)
                                    {
                                        if (i1 == 0)
                                        {
                                            TotalCount += 1;
                                        }
                                        else
                                        {
                                            int selectedTotalCount = 0;
                                            for (int j = 0; j < rateflowlayout.Children.Count; j++)
                                            {
                                                var quantityRow = (rateflowlayout.Children[j] as Grid);

                                                var rateText = QtyLabel(quantityRow).Text;

                                                if (Convert.ToInt32(rateText) > 0)
                                                {
                                                    selectedTotalCount += Convert.ToInt32(rateText);
                                                }
                                            }

                                            if (eventTicketRes[tappos].attendees < selectedTotalCount)
                                            {
                                                qtyLabel.Text = "0";
                                                qtyLabel.ClassId = "0";
                                                plusLabel.Text = "+";
                                                TicketQtyError();
                                            }
                                        }
                                    }
                                    // Recount runs even when the row was reset, so the view model
                                    // gets the sum after any reset.
                                    Recount(tappos);
                                }
                            };
                            plusLabel.GestureRecognizers.Add(plusTap);

                            Grid plusGrid = new Grid();
                            plusGrid.Padding = new Thickness(0, 5, 0, 5);
                            plusGrid.WidthRequest = width3;
                            plusGrid.Children.Add(plusLabel);

                            Frame plusFrame = new Frame();
                            plusFrame.Padding = new Thickness(0, 0, 0, 0);
                            plusFrame.HasShadow = false;
                            plusFrame.CornerRadius = 5f;
                            plusFrame.WidthRequest = width3;
                            plusFrame.HorizontalOptions = LayoutOptions.Start;
                            plusFrame.Content = plusGrid;
                            plusFrame.BackgroundColor = Color.White;
                            plusFrame.BorderColor = Color.FromRgb(234, 234, 234);



                            Label minusLabel = new Label();
                            minusLabel.HorizontalTextAlignment = TextAlignment.Center;
                            minusLabel.Text = "-";
                            minusLabel.ClassId = "0";
                            minusLabel.FontSize = 20;
                            minusLabel.TextColor = Color.FromRgb(136, 136, 136);

                            TapGestureRecognizer minusTap = new TapGestureRecognizer();
                            minusTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                            // The sender is minusLabel, so the - branch runs and
                            // minusLabel.ClassId follows the pending count. From 1, a tap gives 0
                            // and is accepted. From 0 it gives -1, shows an alert and sets the row
                            // to 0. No cross-row sum is needed here, because an accepted tap only
                            // lowers a count.
                            minusTap.Tapped += (s, e) =>
                            {
                                if (qtyLabel.ClassId != null)
                                {
                                    Label tappedLabel = (s as Label);
                                    if (tappedLabel.Text == "-")
                                    {
                                        qtyLabel.ClassId = (Convert.ToInt16(qtyLabel.ClassId) - 1).ToString();
                                        tappedLabel.ClassId = qtyLabel.ClassId;
                                    }
                                    else
                                    {
                                        qtyLabel.ClassId = (Convert.ToInt16(qtyLabel.ClassId) + 1).ToString();
                                        tappedLabel.ClassId = (Convert.ToInt16(qtyLabel.ClassId) + 1).ToString();
                                    }
                                }
                                if (Convert.ToInt16(minusLabel.ClassId) > eventTicketRes[tappos].attendees)
                                {
                                    // DisplayAlert is not awaited, so the reset below runs while
                                    // the alert is still open.
                                    App.Current.MainPage.DisplayAlert("Ticket", "Tickets not available", NRIApp.Events.Resx.Resource.Cancel);
                                    qtyLabel.Text = qtyLabel.ClassId = "0";
                                    plusLabel.Text = "+";
                                }
                                else if (Convert.ToInt16(qtyLabel.ClassId) < 0)
                                {
                                    App.Current.MainPage.DisplayAlert("Ticket", "Invalid quantity", NRIApp.Events.Resx.Resource.Cancel);
                                    qtyLabel.Text = qtyLabel.ClassId = "0";
                                    plusLabel.Text = "+";
                                }
                                else
                                {
                                    qtyLabel.Text = qtyLabel.ClassId;
                                    Recount(tappos);
                                }
                            };
                            minusLabel.GestureRecognizers.Add(minusTap);

                            Grid minusGrid = new Grid();
                            minusGrid.Padding = new Thickness(0, 5, 0, 5);
                            minusGrid.WidthRequest = width3;
                            minusGrid.Children.Add(minusLabel);

                            Frame minusFrame = new Frame();
                            minusFrame.Padding = new Thickness(0, 0, 0, 0);
                            minusFrame.HasShadow = false;
                            minusFrame.CornerRadius = 5f;
                            minusFrame.WidthRequest = width3;
                            minusFrame.HorizontalOptions = LayoutOptions.Start;
                            minusFrame.Content = minusGrid;
                            minusFrame.BackgroundColor = Color.White;
                            minusFrame.BorderColor = Color.FromRgb(234, 234, 234);

                            StackLayout qtyStrip = new StackLayout()
                            { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start, Spacing = 0, Children = { plusFrame, qtyFrame, minusFrame } };

                            StackLayout rowLayout = new StackLayout()
                            { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start, Spacing = 0, Children = { numberFrame, amountFrame, qtyStrip } };
                            // This is set on rowLayout so the amount label inside it inherits the
                            // ticket type through binding-context inheritance.
                            rowLayout.BindingContext = eventTicketRes[tappos];

                            // Each row is a Grid whose first child is rowLayout. QtyLabel and
                            // Recount depend on this exact nesting, so moving any view in it
                            // changes which label they read.
                            Grid row = new Grid
                            { Padding = new Thickness(0, 0, 0, 0), Children = { rowLayout, separator }, HorizontalOptions = LayoutOptions.CenterAndExpand };

                            rateflowlayout.Children.Add(row);

                            Qty += 1;
                        }
                    }
                }

                // The quantity frame shows and the ticket list frame hides once the rows are
                // built. The same happens when no ticket type is selected, which leaves the frame
                // with its earlier rows.
                frmaenoticket.IsVisible = true;
                frmaenoticket1.IsVisible = false;
            }
            else
            {
                isNoticketresult.IsVisible = false;
                frmaenoticket.IsVisible = false;
            }
        }

        /// <summary>
        /// As async void, it returns at once, before the alert closes. The plus handler has already
        /// rolled back or reset the count when it calls this.
        /// </summary>
        async void TicketQtyError()
        {

            await DisplayAlert(Resource.MsgDisplayTitle, Resource.TicketQuantityError, Resource.ButtonOk);

        }

        /// <summary>The quantity label of a quantity row: in the row's +, quantity, - strip, the middle one.</summary>
        static Label QtyLabel(Grid row) =>
            (Label)((Grid)((Frame)((StackLayout)((StackLayout)row.Children[0]).Children[2]).Children[1]).Content).Children[0];

        /// <summary>The chosen ticket type's quantity, the sum of its rows, goes to the view model, which totals the order.</summary>
        void Recount(int tappos)
        {
            // Rows whose counts are "1", "0" and "2" give 3. Every child of rateflowlayout must be
            // a Grid built by Showtickets, or the cast in the loop fails.
            int quantity = 0;
            foreach (Grid row in rateflowlayout.Children)
                quantity += Convert.ToInt32(QtyLabel(row).Text);
            ((DetailViewModel)BindingContext).Choose(eventTicketRes[tappos], quantity);
        }

        #endregion

    }
}
