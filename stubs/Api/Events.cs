using System.Globalization;

namespace Api
{
    public class EventTicket
    {
        public string ticketid { get; set; }
        public string title { get; set; }
        public decimal price { get; set; }
        /// <summary>How many of this ticket one order may hold.</summary>
        public int attendees { get; set; }
        public int available { get; set; }
        public DateTime? closes { get; set; }
    }

    public class EventFaq
    {
        public string q { get; set; }
        public string a { get; set; }
    }

    public class Event
    {
        public string eventid { get; set; }
        public string title { get; set; }
        public string category { get; set; }
        public string cityurl { get; set; }
        public string venue { get; set; }
        public DateTime date { get; set; }
        public string time { get; set; }
        public bool livestream { get; set; }
        public string image { get; set; }
        public string banner { get; set; }
        public bool top { get; set; }
        /// <summary>A free event: users register rather than buy tickets.</summary>
        public bool free { get; set; }
        public string description { get; set; }
        public string registrationfee { get; set; }
        /// <summary>The times the event repeats at, comma separated.</summary>
        public string timings { get; set; }
        public List<EventFaq> faq { get; set; }
        public List<string> terms { get; set; }
        public List<EventTicket> tickets { get; set; } = new List<EventTicket>();
        /// <summary>Who registered, and the orders placed (kept unpaid while the payment stand-in declines).</summary>
        public List<string> registrations { get; } = new List<string>();
        public List<EventOrder> orders { get; } = new List<EventOrder>();
    }

    public class EventOrder
    {
        public string email { get; set; }
        public List<EventOrderLine> tickets { get; set; }
    }

    public class EventOrderLine
    {
        public string ticketid { get; set; }
        public int quantity { get; set; }
    }

    /// <summary>Events: a city's events a page at a time (of a category, holding a keyword, or the top ones), banners, tickets, orders and registrations.</summary>
    public static class Events
    {
        const int PageSize = 3;
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        public static void MapEvents(this WebApplication app, Seed seed)
        {
            app.MapGet("/events", (string cityurl, int? page, string category, string keyword, bool? top) =>
            {
                var found = seed.events.Where(e => e.cityurl == cityurl && e.date >= DateTime.Today)
                    .Where(e => string.IsNullOrEmpty(category) || e.category == category)
                    .Where(e => string.IsNullOrWhiteSpace(keyword) || new[] { e.title, e.category, e.venue }.Any(t => t.Contains(keyword.Trim(), StringComparison.OrdinalIgnoreCase)))
                    .Where(e => top != true || e.top)
                    .OrderBy(e => e.date).ToList();
                int number = Math.Max(page ?? 1, 1);
                return new { total = found.Count, events = found.Skip((number - 1) * PageSize).Take(PageSize).Select(e => Card(seed, e)) };
            });

            app.MapGet("/events/banners", (string cityurl) =>
                seed.events.Where(e => e.cityurl == cityurl && e.banner != null && e.date >= DateTime.Today).Select(e => Card(seed, e)));

            app.MapGet("/events/categories", () => seed.events.Select(e => e.category).Distinct().OrderBy(c => c));

            app.MapGet("/events/{eventid}/tickets", (string eventid) =>
            {
                var e = seed.events.FirstOrDefault(x => x.eventid == eventid);
                if (e == null)
                    return Results.NotFound();
                return Results.Ok(new
                {
                    TicketList = e.tickets.Select(t => new
                    {
                        t.ticketid,
                        t.title,
                        date = e.date.ToString("ddd, MMM dd", Us),
                        e.time,
                        Amount = Money(t.price),
                        t.price,
                        t.attendees,
                        originalpricetxt = Money(t.price),
                        servicechargetxt = t.price == 0 ? "" : "+ " + Money(Fee(t.price)) + " service fee",
                        ticketavailtxt = t.available == 0 ? "Sold out" : t.available + " left",
                        isticketavail = true,
                        isdropdownavail = t.available > 0,
                        isticketcloseavail = t.closes != null,
                        ticketclosetxt = t.closes == null ? null : "Sales close " + t.closes.Value.ToString("MMM dd", Us)
                    })
                });
            });

            // An order is kept unpaid while the payment stand-in declines every card.
            app.MapPost("/events/{eventid}/orders", (string eventid, EventOrder order) =>
            {
                var e = seed.events.FirstOrDefault(x => x.eventid == eventid);
                if (e == null)
                    return Results.NotFound();
                if (string.IsNullOrWhiteSpace(order.email) || order.tickets == null || order.tickets.Count == 0)
                    return Results.BadRequest("an email and tickets are needed");
                decimal total = 0;
                foreach (var line in order.tickets)
                {
                    var t = e.tickets.FirstOrDefault(x => x.ticketid == line.ticketid);
                    if (t == null || line.quantity <= 0 || line.quantity > t.attendees || line.quantity > t.available)
                        return Results.BadRequest("ticket " + line.ticketid + ": not that many");
                    total += line.quantity * (t.price + Fee(t.price));
                }
                string orderid;
                lock (e.orders)
                {
                    e.orders.Add(order);
                    orderid = "EV" + e.eventid + "-" + e.orders.Count;
                }
                var payment = Payments.Charge(app, orderid, total);
                if (payment.paid)
                    foreach (var line in order.tickets)
                        e.tickets.First(x => x.ticketid == line.ticketid).available -= line.quantity;
                return Results.Ok(new { orderid, payment.paid, payment.message });
            });

            app.MapPost("/events/{eventid}/registrations", (string eventid, EventOrder registration) =>
            {
                var e = seed.events.FirstOrDefault(x => x.eventid == eventid);
                if (e == null)
                    return Results.NotFound();
                if (!e.free || string.IsNullOrWhiteSpace(registration.email))
                    return Results.BadRequest("only a free event takes registrations, with an email");
                lock (e.registrations)
                {
                    if (e.registrations.Contains(registration.email, StringComparer.OrdinalIgnoreCase))
                        return Results.Ok(new { message = "You are already registered for " + e.title + "." });
                    e.registrations.Add(registration.email);
                }
                app.Logger.LogInformation("Event {eventid}: {email} registered", e.eventid, registration.email);
                return Results.Ok(new { message = "You are registered for " + e.title + "." });
            });
        }

        static decimal Fee(decimal price) => Math.Round(price * 0.06m, 2);

        static string Money(decimal amount) => amount.ToString("C2", Us);

        /// <summary>An event as the listing's card and the detail page show it.</summary>
        internal static object Card(Seed seed, Event e)
        {
            var city = seed.cities.First(c => c.cityurl == e.cityurl);
            bool sold = !e.free && e.tickets.All(t => t.available == 0);
            string cost = e.free ? "Free" : e.tickets.Count == 0 ? "" : e.tickets.Min(t => t.price) == e.tickets.Max(t => t.price)
                ? Money(e.tickets[0].price) : e.tickets.Min(t => t.price).ToString("C0", Us) + " - " + e.tickets.Max(t => t.price).ToString("C0", Us);
            string when = e.date.ToString("ddd, MMM dd, yyyy", Us) + ", " + e.time;
            return new
            {
                Eventid = e.eventid,
                Parenteventid = (string)null,
                Sessions = "N",
                Dsc = e.description,
                Registration_Fee_Content = e.registrationfee,
                Multiple_timings = e.timings == null ? new object[0] : new object[] { new { Description = e.timings } },
                Faq = e.faq?.Select(f => new { Heading = f.q, Content = f.a }),
                Terms = e.terms?.Select(t => new { term = t }),
                isregister = e.free,
                imageurl = e.image,
                imgurl2 = e.banner,
                islivestreamavail = e.livestream,
                e.category,
                categoryavail = true,
                e.title,
                fulladdress = e.venue,
                formateddate = when,
                streamingimg = e.livestream ? "PlayIcon.png" : null,
                streaming = e.livestream ? "Streamed live" : "",
                eventmnth = e.date.ToString("MMM", Us).ToUpperInvariant(),
                eventday = e.date.Day.ToString(),
                soldtype = !e.free && !sold,
                ticketcost = cost,
                btntext = e.free ? "Register" : "Buy Tickets",
                Isbuyavail = !sold,
                issold = sold,
                mobileflag = "usflag.png",
                city = city.city + ", " + city.statecode,
                datetime = when,
                currency = cost
            };
        }
    }
}
