using System.Globalization;

namespace Api
{
    public class LsOrder
    {
        public string classid { get; set; }
        public string timingid { get; set; }
        public string userid { get; set; }
        public string code { get; set; }
        public int expirymonth { get; set; }
        public int expiryyear { get; set; }
        public string city { get; set; }
        public string address { get; set; }
        public string orderid { get; set; }
        public decimal total { get; set; }
        public bool paid { get; set; }
    }

    public class ReferralCode
    {
        public string code { get; set; }
        public int percent { get; set; }
    }

    /// <summary>
    /// Local Services' online classes: a class in full with its timings, the doubts asked about
    /// it, and the checkout of a timing: its amounts, a referral code and the order.
    /// </summary>
    public static class OnlineClasses
    {
        const int DoubtsPage = 3;
        const decimal FeeRate = 0.03m, TaxRate = 0.0825m;
        static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        public static void MapOnlineClasses(this WebApplication app, Seed seed)
        {
            LsClass Find(string classid) => seed.lsbusinesses.SelectMany(b => b.classes).FirstOrDefault(c => c.classid == classid);
            var orders = new List<LsOrder>();

            app.MapGet("/localservice/classes/{classid}", (string classid) =>
            {
                var c = Find(classid);
                if (c == null)
                    return Results.NotFound();
                return Results.Ok(new
                {
                    c.classid,
                    c.title,
                    plans = c.plans.Select(p => new { whatwilllearn = p }),
                    syllabus = c.syllabus.Select(s => new { title = s }),
                    timings = c.timings.Select(t => new
                    {
                        t.timingid,
                        classdate = LocalService.Day(t.date),
                        classtime = t.time,
                        classremainingsize = t.seats + " of " + c.size + " seats left",
                        classavailtext = t.seats == 0 ? "Sold out" : t.seats * 2 <= c.size ? "Filling fast" : "",
                        amount = c.amount.ToString("C0", Us)
                    })
                });
            });

            app.MapGet("/localservice/classes/{classid}/doubts", (string classid, int? page) =>
            {
                var c = Find(classid);
                if (c == null)
                    return Results.NotFound();
                int number = Math.Max(page ?? 1, 1);
                return Results.Ok(new
                {
                    total = c.doubts.Count,
                    doubts = c.doubts.Skip((number - 1) * DoubtsPage).Take(DoubtsPage).Select(d => new { questioncontent = d.q, answercontent = d.a })
                });
            });

            // The amounts of a timing's checkout, less what a referral code takes off.
            app.MapGet("/localservice/checkout", (string classid, string timingid, string code) =>
            {
                var c = Find(classid);
                var t = c?.timings.FirstOrDefault(x => x.timingid == timingid);
                if (t == null)
                    return Results.NotFound();
                if (t.seats == 0)
                    return Results.Conflict("the batch is full");
                var referral = seed.referralcodes.FirstOrDefault(r => string.Equals(r.code, code?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (!string.IsNullOrWhiteSpace(code) && referral == null)
                    return Results.BadRequest("unknown referral code");
                return Results.Ok(Amounts(c, t, referral));
            });

            // The order is kept unpaid while the payment stand-in declines every card.
            app.MapPost("/localservice/orders", (LsOrder order) =>
            {
                var c = Find(order.classid);
                var t = c?.timings.FirstOrDefault(x => x.timingid == order.timingid);
                if (t == null)
                    return Results.NotFound();
                if (t.seats == 0)
                    return Results.Conflict("the batch is full");
                var referral = seed.referralcodes.FirstOrDefault(r => string.Equals(r.code, order.code?.Trim(), StringComparison.OrdinalIgnoreCase));
                lock (orders)
                {
                    order.orderid = "LS" + (orders.Count + 1);
                    order.total = Amounts(c, t, referral).total;
                    orders.Add(order);
                }
                var payment = Payments.Charge(app, order.orderid, order.total);
                order.paid = payment.paid;
                if (order.paid)
                    t.seats--;
                return Results.Ok(new { order.orderid, order.paid, payment.message });
            });
        }

        static Amounts Amounts(LsClass c, LsTiming t, ReferralCode referral)
        {
            decimal fee = Math.Round(c.amount * FeeRate, 2), tax = Math.Round(c.amount * TaxRate, 2);
            decimal discount = referral == null ? 0 : Math.Round(c.amount * referral.percent / 100m, 2);
            return new Amounts
            {
                orderitems = new[] { new { title = c.title, classdate = LocalService.Day(t.date), classtime = t.time, amount = c.amount.ToString("C2", Us) } },
                shipping = 0,
                feelabel = "Convenience Fee (3%)",
                fee = fee,
                tax = tax,
                referral = discount,
                total = c.amount + fee + tax - discount
            };
        }
    }

    public class Amounts
    {
        public object orderitems { get; set; }
        public decimal shipping { get; set; }
        public string feelabel { get; set; }
        public decimal fee { get; set; }
        public decimal tax { get; set; }
        public decimal referral { get; set; }
        public decimal total { get; set; }
    }
}
