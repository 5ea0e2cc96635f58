namespace Api
{
    /// <summary>
    /// What the app's payment forms ask: the cities to bill in, address suggestions in a city
    /// (the streets the server knows there, standing in for a maps service), and the payment
    /// gateway stand-in, which declines every card: nothing is ever paid.
    /// </summary>
    public static class Payments
    {
        public static void MapPayments(this WebApplication app, Seed seed)
        {
            app.MapGet("/cities", (string keyword) =>
                seed.cities.Where(c => string.IsNullOrWhiteSpace(keyword) || c.city.StartsWith(keyword.Trim(), StringComparison.OrdinalIgnoreCase))
                    .Select(c => new { c.cityurl, citystatecode = c.city + ", " + c.statecode }));

            app.MapGet("/places", (string cityurl) =>
                seed.lsbusinesses.Where(b => b.cityurl == cityurl).Select(b => b.street)
                    .Concat(seed.rentals.Where(r => r.cityurl == cityurl).Select(r => r.street))
                    .Distinct().OrderBy(s => s).Select(s => new { Description = s }));

            // Places by name for the map's location picker: the cities and the daycare addresses.
            app.MapGet("/places/search", (string keyword) =>
                seed.cities.Select(c => new { placename = c.city + ", " + c.statecode, latitude = c.lat, longitude = c.lng })
                    .Concat(seed.daycares.Select(d => new { placename = d.address, latitude = d.lat, longitude = d.lng }))
                    .Where(p => string.IsNullOrWhiteSpace(keyword) || p.placename.Contains(keyword.Trim(), StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>The gateway's answer to a charge: always declined.</summary>
        public static (bool paid, string message) Charge(WebApplication app, string orderid, decimal amount)
        {
            app.Logger.LogInformation("Payment gateway: order {orderid}, {amount:0.00} USD declined", orderid, amount);
            return (false, "Your card was declined. The order " + orderid + " is not paid.");
        }
    }
}
