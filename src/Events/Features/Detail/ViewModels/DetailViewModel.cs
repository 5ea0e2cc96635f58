/*
 * Keeps the chosen ticket types in one observable list, which both ways of choosing feed through
 * Choose, so the total text follows every change. The picker is a separate page bound to this same
 * view model: opening it stores the ticket in _ticket and builds its rows, and tapping a row
 * applies that quantity and pops back. Buying needs at least one chosen ticket and a signed-in
 * user, then sends one order line per chosen type. Registering sends an order with no tickets.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using NRIApp.AppStart;
using NRIApp.Events.Core;
using NRIApp.Events.Features.Detail.Models;
using NRIApp.Events.Features.Detail.Views;
using NRIApp.Events.Features.List.Models;
using NRIApp.Helpers;
using Xamarin.Forms;

namespace NRIApp.Events.Features.Detail.ViewModels
{
    /// <summary>
    /// An event's detail: its FAQ, the tickets the user chooses (from the quantity rows or the
    /// row-wise picker, TicketQtyPicker) with their total, and buying them or registering.
    /// </summary>
    public class DetailViewModel : BaseViewModel
    {
        private readonly Views.Detail _page;
        private EventTicketResultCollection _ticket;
        private string _months;
        private List<ExpiryItem> _rowwiselist;

        public EventListResultCollection Event { get; set; }
        /// <summary>The ticket types chosen, each with its quantity.</summary>
        public ObservableCollection<EventTicketResultCollection> LisAtEventType { get; } = new ObservableCollection<EventTicketResultCollection>();
        /// <summary>
        /// Sums the quantities, and quantity times price, over the chosen types. For example, 2 of
        /// a 10.00 ticket and 1 of a 25.00 ticket give 'Total: 3 tickets, ' followed by 45.00 in
        /// the current culture's currency format.
        /// </summary>
        public string Totaltext => LisAtEventType.Count == 0 ? "" : "Total: " + LisAtEventType.Sum(t => t.Quantity) + (LisAtEventType.Sum(t => t.Quantity) == 1 ? " ticket, " : " tickets, ")
            + LisAtEventType.Sum(t => t.Quantity * t.price).ToString("C");
        public string months { get => _months; set => SetProperty(ref _months, value); }
        public List<ExpiryItem> rowwiselist { get => _rowwiselist; set => SetProperty(ref _rowwiselist, value); }

        public ICommand Opendetailscommand { get; }
        public ICommand selecttoshowpopup { get; }
        public ICommand selectrowwisevalue { get; }
        public ICommand Buyticketscommand { get; }
        public ICommand Registercommand { get; }

        public DetailViewModel(Views.Detail page)
        {
            _page = page;
            // Totaltext has no backing field, so raising a change notice on every add or remove is
            // what refreshes its binding.
            LisAtEventType.CollectionChanged += (sender, e) => OnPropertyChanged(nameof(Totaltext));
            Opendetailscommand = new Command<FaqItem>(faq => faq.detailblkvisible = !faq.detailblkvisible);
            selecttoshowpopup = new Command<EventTicketResultCollection>(async ticket =>
            {
                _ticket = ticket;
                months = ticket.title + ": how many tickets?";
                // Offers rows from 1 up to the type's attendees limit and marks the row equal to
                // the current quantity. While none is chosen yet (quantity 0), no row is marked.
                rowwiselist = Enumerable.Range(1, ticket.attendees).Select(n => new ExpiryItem { value = n, months = n.ToString(), selected = n == ticket.Quantity }).ToList();
                await _page.Navigation.PushAsync(new TicketQtyPicker { BindingContext = this });
            });
            selectrowwisevalue = new Command<ExpiryItem>(async row =>
            {
                Choose(_ticket, row.value);
                await _page.Navigation.PopAsync();
            });
            Buyticketscommand = new Command(Buy);
            Registercommand = new Command(Register);
        }

        /// <summary>Keeps the quantity chosen of a ticket type; none takes it off the order.</summary>
        public void Choose(EventTicketResultCollection ticket, int quantity)
        {
            ticket.Quantity = quantity;
            ticket.rowwiseselecttickets = quantity > 0 ? quantity.ToString() : "Select";
            // Removing first and then adding back keeps each type in the list only once. It also
            // raises CollectionChanged when only the quantity of an already listed type changed,
            // which refreshes the total.
            LisAtEventType.Remove(ticket);
            if (quantity > 0)
                LisAtEventType.Add(ticket);
        }

        private async void Buy()
        {
            if (LisAtEventType.Count == 0)
            {
                await _page.DisplayAlert(Event.title, "Please choose the number of tickets.", "OK");
                return;
            }
            if (!await Login1.Required())
                return;
            // Only types with a quantity above zero are in the list, so every order line asks for
            // at least one ticket.
            var order = await DataService.Api.Order(Event.Eventid, new EventOrder
            {
                email = Constants.useremailid,
                tickets = LisAtEventType.Select(t => new EventOrderLine { ticketid = t.ticketid, quantity = t.Quantity }).ToList()
            });
            await _page.DisplayAlert(Event.title, order.paid ? "Your tickets are booked." : "Payment declined. " + order.message, "OK");
        }

        private async void Register()
        {
            if (!await Login1.Required())
                return;
            var registration = await DataService.Api.Register(Event.Eventid, new EventOrder { email = Constants.useremailid });
            await _page.DisplayAlert(Event.title, registration.message, "OK");
        }
    }
}
