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
        /// Event passed in from the list screen; the description, timings, FAQs, terms and ticket
        /// lookup all read from it, so it must be set before Loadhttptickets runs.
        /// </summary>
        private EventListResultCollection eventListRes { get; set; }

        private EventDetailResultCollection EventDetailData { get; set; }

        /// <summary>
        /// Ticket types from the last ticket fetch. Showtickets indexes it by the list's
        /// SelectedIndex, so its order must match eventticketlist.ItemsSource.
        /// </summary>
        private List<EventTicketResultCollection> eventTicketRes { get; set; }
        private NRIApp.Events.Features.Detail.Models.Geometry geometry { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Builds both item templates before any data arrives, so the lists have a template when
        /// ItemsSource is set. With a null event the templates are not built and nothing is loaded.
        /// </summary>
        public Detail(EventListResultCollection tempEventData, bool isRegister)
        {
            InitializeComponent();
            BindingContext = new DetailViewModel(this) { Event = tempEventData };
            faqdata.ItemTemplate = CreateFaqItemTemplate();
            terms.ItemTemplate = CreateTermTemplate();

            if (tempEventData != null)
            {
                this.eventListRes = tempEventData;
                // Each timing item is a plain string, so the label binds to "." rather than to a
                // property.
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

                // Each ticket item binds to its "date" and "time" properties. A tap goes to
                // Showtickets through SelectedCommand, which is set once tickets exist.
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
                eventticketlist.DataTemplate = new DataTemplate(() => new StackLayout { Children = { (View)dateTimeTemplate.CreateContent(), CreateTicketTemplate() } });

            }
            // Reset before any load starts.
            this.originReport = 0;

            if (eventListRes != null)
            {
                LoadMultiTimeData();

                // A free event shows the register button, any other the buy button.
                isrgm = isRegister;
                {
                    btnregister.IsVisible = isrgm;
                    btnbuytickets.IsVisible = !isrgm;
                    // Runs without being awaited, so the constructor returns before tickets, the
                    // description and the column widths are set.
                    Loadhttptickets(eventListRes.Eventid, Constants.useremailid);
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Shows the repeat timings only for an event with no parent event and Sessions null or
        /// "N". Only the first timing entry is used; its Description is split on commas into one
        /// chip per time. With an empty Multiple_timings nothing changes here.
        /// </summary>
        private void LoadMultiTimeData()
        {
            if (eventListRes.Multiple_timings.Count > 0)
            {
                if ((eventListRes.Parenteventid == null || eventListRes.Parenteventid == "") && (eventListRes.Sessions == null || eventListRes.Sessions.Trim() == "N"))
                {
                    eventmultitimelist.ItemsSource = eventListRes.Multiple_timings[0].Description.Split(',');
                    rowdropdown.IsVisible = true;
                    // The handler is added each time this method runs. The button text stores the
                    // state: "up" means the list is showing, and a tap hides it and flips the text
                    // to "down".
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
        /// Fetches the ticket types, then fills the description, FAQ, terms and column widths. If
        /// the fetch returns null, all of that is skipped, but IsBusy is still cleared.
        /// </summary>
        async void Loadhttptickets(string Event_Id, string userID)
        {           
            IsBusy = true;
            var TicketData = await DataService.GetEventTickets(Event_Id, userID);
            if (TicketData != null)
            {
                this.eventTicketRes = TicketData.TicketList;

                // A null or empty ticket list shows the no-tickets message and hides both ticket
                // frames.
                if (this.eventTicketRes != null && eventTicketRes.Count > 0)
                {
                    frmaenoticket1.IsVisible = true;
                    frmaenoticket.IsVisible = false;
                    isNoticketresult.IsVisible = false;
                    eventticketlist.ItemsSource = eventTicketRes;

                    // The command parameter is cast to string; Showtickets only builds rows when
                    // it is "0".
                    eventticketlist.SelectedCommand = new Command(details => { Showtickets((string)details); });
                }
                else
                {
                    isNoticketresult.IsVisible = true;
                    isNoticketresult.Text = Resource.NoTickectsAvailable;
                    frmaenoticket1.IsVisible = false;
                    frmaenoticket.IsVisible = false;
                }

                // A null or empty description leaves the web view as it is. The fee block is added
                // only when Registration_Fee_Content is not null, with its HTML tags stripped; the
                // description itself stays raw HTML.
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

                // The FAQ and terms section hides only when both lists are null. A list that is
                // present but empty keeps the section visible; the checks below hide that list's
                // own view instead.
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

                // Column widths are percentages of the content width less 10: 5 + 43 + 10 + 30 +
                // 12 = 100. For a 370-wide layout: width6 = 360, width1 = 18, width2 = 154.8,
                // width3 = 36, width4 = 108, width5 = 43.2. This reads contentlayout.Width after
                // the await, so the value depends on layout having run by then.
                width6 = (contentlayout.Width - 10);
                width1 = (width6 / 100) * 5;
                width2 = (width6 / 100) * 43;
                width3 = (width6 / 100) * 10;
                width4 = (width6 / 100) * 30;
                width5 = (width6 / 100) * 12;
            }
            IsBusy = false;
        }

        /// <summary>
        /// Rebuilds the quantity rows for the tapped ticket type, one row per allowed attendee. For
        /// example, attendees = 4 gives rows numbered 1 to 4. Any other position value hides the
        /// ticket frame and the no-tickets label.
        /// </summary>
        async void Showtickets(string position)
        {

            int TotalCount = 0;
            if (position == "0")
            {
                // SelectedIndex is -1 when nothing is selected; no rows are built then, but the
                // ticket frame is still shown below.
                if (eventticketlist.SelectedIndex >= 0)
                {
                    TotalCount = 1;
                    int tappos = eventticketlist.SelectedIndex;
                    if (eventTicketRes[tappos].attendees > 0)
                    {
                        // Cleared first, so tapping again does not stack a second set of rows.
                        rateflowlayout.Children.Clear();
                        int Qty = 0;
                        for (int i = 1; i <= eventTicketRes[tappos].attendees; i++)
                        {
                            Label lbl1 = new Label();
                            lbl1.HorizontalTextAlignment = TextAlignment.Center;
                            lbl1.FontSize = 14;
                            lbl1.TextColor = Color.FromRgb(255, 255, 255);
                            lbl1.Text = ((i)).ToString();

                            Frame line1 = new Frame();
                            line1.BackgroundColor = Color.FromRgb(193, 194, 195);
                            line1.HeightRequest = 1;
                            line1.Padding = new Thickness(0, 0, 0, 0);
                            line1.CornerRadius = 0.2f;
                            line1.HasShadow = false;
                            line1.WidthRequest = width6;
                            line1.VerticalOptions = LayoutOptions.End;

                            Grid grd1 = new Grid();
                            grd1.WidthRequest = width1;
                            grd1.Padding = new Thickness(5, 5, 5, 5);
                            grd1.Children.Add(lbl1);

                            Frame fradta1 = new Frame();
                            fradta1.Padding = new Thickness(0, 0, 0, 0);
                            fradta1.HasShadow = false;
                            fradta1.CornerRadius = 5f;
                            fradta1.HorizontalOptions = LayoutOptions.Start;
                            fradta1.Content = grd1;
                            fradta1.BackgroundColor = Color.FromRgb(1, 122, 234);

                            Label lbl = new Label();
                            // Binds to "Amount" on the ticket set as the row's BindingContext
                            // further down.
                            lbl.YAlign = TextAlignment.Center;
                            lbl.SetBinding(Label.TextProperty, "Amount");
                            lbl.FontSize = 14;
                            lbl.HorizontalTextAlignment = TextAlignment.Start;
                            lbl.TextColor = Color.FromRgb(118, 118, 118);

                            Grid grd = new Grid();
                            grd.Padding = new Thickness(5, 5, 5, 5);
                            // Each row's cells follow the widths above: number width1, amount
                            // width2, then three width3 cells for +, quantity and -.
                            grd.WidthRequest = width2;
                            grd.VerticalOptions = LayoutOptions.Start;
                            grd.Children.Add(lbl);

                            Frame fradta = new Frame();
                            fradta.Padding = new Thickness(0, 0, 0, 0);
                            fradta.HasShadow = false;
                            fradta.CornerRadius = 5f;
                            fradta.HorizontalOptions = LayoutOptions.Center;
                            fradta.WidthRequest = width2;
                            fradta.Content = grd;
                            fradta.BackgroundColor = Color.Transparent;

                            Label lbl12 = new Label();
                            lbl12.HorizontalTextAlignment = TextAlignment.Center;
                            // Shows the row's quantity. Its ClassId holds the pending count as a
                            // string; Text only takes it once the checks pass.
                            lbl12.Text = "0";
                            lbl12.ClassId = "0";
                            lbl12.FontSize = 16;
                            lbl12.TextColor = Color.FromRgb(1, 122, 234);

                            Grid grd12 = new Grid();
                            grd12.Padding = new Thickness(0, 5, 0, 5);
                            grd12.WidthRequest = width3;
                            grd12.Children.Add(lbl12);

                            Frame fradta12 = new Frame();
                            fradta12.Padding = new Thickness(0, 0, 0, 0);
                            fradta12.HasShadow = false;
                            fradta12.CornerRadius = 5f;
                            fradta12.WidthRequest = width3;
                            fradta12.HorizontalOptions = LayoutOptions.Start;
                            fradta12.Content = grd12;
                            fradta12.BackgroundColor = Color.White;
                            fradta12.BorderColor = Color.FromRgb(234, 234, 234);


                            Label lbl3 = new Label();
                            lbl3.HorizontalTextAlignment = TextAlignment.Center;
                            lbl3.Text = "+";
                            lbl3.FontSize = 20;
                            lbl3.TextColor = Color.FromRgb(136, 136, 136);

                            TapGestureRecognizer tgr = new TapGestureRecognizer();
                            tgr.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                            // Counts are kept as strings in ClassId. Convert on a null string
                            // gives 0, so an unset ClassId counts as zero. The counters change
                            // only when lbl12.ClassId is not null.
                            tgr.Tapped += (s, e) =>
                            {
                                if (lbl12.ClassId != null)
                                {
                                    Label tappedLabel = (s as Label);
                                    if (tappedLabel.Text == "+")
                                    {
                                        lbl12.ClassId = (Convert.ToInt32(lbl12.ClassId) + 1).ToString();
                                        tappedLabel.ClassId = lbl12.ClassId;
                                    }
                                    else
                                    {
                                        lbl12.ClassId = (Convert.ToInt32(lbl12.ClassId) - 1).ToString();
                                        tappedLabel.ClassId = (Convert.ToInt32(lbl12.ClassId) - 1).ToString();
                                    }
                                }
                                // Over the ticket's attendees or below zero shows the shared
                                // quantity error and leaves the displayed text unchanged.
                                if (Convert.ToInt16(lbl3.ClassId) > Convert.ToInt16(eventTicketRes[tappos].attendees))
                                {
                                    lbl12.ClassId = lbl12.Text;
                                    TicketQtyError();
                                }
                                else if (Convert.ToInt16(lbl12.ClassId) < 0)
                                {
                                    lbl12.ClassId = lbl12.Text;
                                    TicketQtyError();
                                }
                                else
                                {
                                    lbl12.Text = lbl12.ClassId;
                                    var eventData1 = (DetailViewModel)this.BindingContext;
                                    StackLayout objamsg4 = (rateflowlayout as StackLayout);

                                    // Clears the view model's selected ticket types before the
                                    // totals are recounted; BindingContext must be the ViewModel
                                    // or this cast throws.
                                    eventData1.LisAtEventType.Clear();
                                    // Index 0 only adds to TotalCount. Each later row sums every
                                    // row's quantity, so the loop depends on the row tree built
                                    // below: Grid, then a StackLayout, then its third child.
                                    for (int i1 = 0; i1 < objamsg4.Children.Count; i1++)
                                    {
                                        if (i1 == 0)
                                        {
                                            TotalCount += 1;
                                        }
                                        else
                                        {
                                            int slectedTotalCount = 0;
                                            for (int j = 0; j < objamsg4.Children.Count; j++)
                                            {
                                                var tempInfo1 = (objamsg4.Children[j] as Grid);

                                                var rateText = QtyLabel(tempInfo1).Text;

                                                if (Convert.ToInt32(rateText) > 0)
                                                {
                                                    slectedTotalCount += Convert.ToInt32(rateText);
                                                }
                                            }

                                            // When the sum over all rows exceeds attendees, this
                                            // row resets to "0" and "+" and the error shows.
                                            if (eventTicketRes[tappos].attendees < slectedTotalCount)
                                            {
                                                lbl12.Text = "0";
                                                lbl12.ClassId = "0";
                                                lbl3.Text = "+";
                                                TicketQtyError();
                                            }
                                        }
                                    }
                                    Recount(tappos);
                                }
                            };
                            lbl3.GestureRecognizers.Add(tgr);

                            Grid grd13 = new Grid();
                            grd13.Padding = new Thickness(0, 5, 0, 5);
                            grd13.WidthRequest = width3;
                            grd13.Children.Add(lbl3);

                            Frame fradta13 = new Frame();
                            fradta13.Padding = new Thickness(0, 0, 0, 0);
                            fradta13.HasShadow = false;
                            fradta13.CornerRadius = 5f;
                            fradta13.WidthRequest = width3;
                            fradta13.HorizontalOptions = LayoutOptions.Start;
                            fradta13.Content = grd13;
                            fradta13.BackgroundColor = Color.White;
                            fradta13.BorderColor = Color.FromRgb(234, 234, 234);



                            Label lbl23 = new Label();
                            lbl23.HorizontalTextAlignment = TextAlignment.Center;
                            lbl23.Text = "-";
                            // Starts the minus counter at zero; the plus label's ClassId starts
                            // unset.
                            lbl23.ClassId = "0";
                            lbl23.FontSize = 20;
                            lbl23.TextColor = Color.FromRgb(136, 136, 136);

                            TapGestureRecognizer tgr23 = new TapGestureRecognizer();
                            tgr23.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                            // Mirrors the plus handler with Int16 parsing, but shows its own
                            // alerts and resets the row to "0" and "+" on a bad count. It does not
                            // re-sum the other rows.
                            tgr23.Tapped += (s, e) =>
                            {
                                if (lbl12.ClassId != null)
                                {
                                    Label tappedLabel = (s as Label);
                                    if (tappedLabel.Text == "-")
                                    {
                                        lbl12.ClassId = (Convert.ToInt16(lbl12.ClassId) - 1).ToString();
                                        tappedLabel.ClassId = lbl12.ClassId;
                                    }
                                    else
                                    {
                                        lbl12.ClassId = (Convert.ToInt16(lbl12.ClassId) + 1).ToString();
                                        tappedLabel.ClassId = (Convert.ToInt16(lbl12.ClassId) + 1).ToString();
                                    }
                                }
                                if (Convert.ToInt16(lbl23.ClassId) > eventTicketRes[tappos].attendees)
                                {
                                    // Not awaited, so the reset below happens while the alert is
                                    // still open.
                                    var result = App.Current.MainPage.DisplayAlert("Ticket", "Tickets not available", NRIApp.Events.Resx.Resource.Cancel);
                                    lbl12.Text = lbl12.ClassId = "0";
                                    lbl3.Text = "+";
                                }
                                else if (Convert.ToInt16(lbl12.ClassId) < 0)
                                {
                                    var result = App.Current.MainPage.DisplayAlert("Ticket", "Invalid quantity", NRIApp.Events.Resx.Resource.Cancel);
                                    lbl12.Text = lbl12.ClassId = "0";
                                    lbl3.Text = "+";
                                }
                                else
                                {
                                    lbl12.Text = lbl12.ClassId;
                                    var eventData1 = (DetailViewModel)this.BindingContext;
                                    Recount(tappos);
                                }
                            };
                            lbl23.GestureRecognizers.Add(tgr23);

                            Grid grd133 = new Grid();
                            grd133.Padding = new Thickness(0, 5, 0, 5);
                            grd133.WidthRequest = width3;
                            grd133.Children.Add(lbl23);

                            Frame fradta133 = new Frame();
                            fradta133.Padding = new Thickness(0, 0, 0, 0);
                            fradta133.HasShadow = false;
                            fradta133.CornerRadius = 5f;
                            fradta133.WidthRequest = width3;
                            fradta133.HorizontalOptions = LayoutOptions.Start;
                            fradta133.Content = grd133;
                            fradta133.BackgroundColor = Color.White;
                            fradta133.BorderColor = Color.FromRgb(234, 234, 234);

                            // Order in this row is plus, quantity, minus; the total loop above
                            // finds controls by child index, so reordering changes what it reads.
                            StackLayout stkMainView1 = new StackLayout()
                            { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start, Spacing = 0, Children = { fradta13, fradta12, fradta133 } };

                            StackLayout stkMainView = new StackLayout()
                            { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Start, Spacing = 0, Children = { fradta1, fradta, stkMainView1 } };
                            // Every row binds to the same ticket, so all rows show that ticket's
                            // Amount.
                            stkMainView.BindingContext = eventTicketRes[tappos];

                            Grid grdMain = new Grid
                            { Padding = new Thickness(0, 0, 0, 0), Children = { stkMainView, line1 }, HorizontalOptions = LayoutOptions.CenterAndExpand };

                            rateflowlayout.Children.Add(grdMain);

                            Qty += 1;
                        }
                    }
                }

                // Swaps the ticket-type list frame for the quantity frame.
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
        /// Not awaited by its callers; the tap handlers carry on while the alert is open.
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
            int quantity = 0;
            foreach (Grid row in rateflowlayout.Children)
                quantity += Convert.ToInt32(QtyLabel(row).Text);
            ((DetailViewModel)BindingContext).Choose(eventTicketRes[tappos], quantity);
        }

        #endregion

    }
}
