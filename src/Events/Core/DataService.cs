using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.Events.Features.Detail.Models;
using NRIApp.Events.Features.List.Models;
using NRIApp.Helpers;
using Refit;

namespace NRIApp.Events.Core
{
    public interface IEventsApi
    {
        /// <summary>One page of a city's events: of a category, holding a keyword, or the top ones where asked.</summary>
        [Get("/events")]
        Task<EventListResult> GetEvents(string cityurl, int page, string category, string keyword, bool top);

        [Get("/events/banners")]
        Task<List<EventListResultCollection>> GetBanners(string cityurl);

        [Get("/events/categories")]
        Task<List<string>> GetCategories();

        [Get("/events/{eventid}/tickets")]
        Task<EventTicketResult> GetTickets(string eventid, string userid);

        /// <summary>Places an order of tickets and asks the payment gateway to charge it.</summary>
        [Post("/events/{eventid}/orders")]
        Task<EventOrder> Order(string eventid, [Body] EventOrder order);

        [Post("/events/{eventid}/registrations")]
        Task<EventOrder> Register(string eventid, [Body] EventOrder registration);
    }

    /// <summary>The events server.</summary>
    public static class DataService
    {
        public static IEventsApi Api => RestService.For<IEventsApi>(Commonsettings.ApiBaseUrl);

        public static Task<EventTicketResult> GetEventTickets(string eventId, string userId) => Api.GetTickets(eventId, userId);
    }
}
