namespace Api
{
    /// <summary>
    /// What users send that waits for the code sent to their mobile (a quote, a posted ad): each
    /// waits under a pin until the code comes back; the code can be sent again, or to another
    /// mobile.
    /// </summary>
    public class Pending<T>
    {
        private class Entry
        {
            public T item;
            public string mobile, code;
        }

        private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();
        private readonly Sms _sms;
        private readonly string _prefix;
        private int _last;

        public Pending(Sms sms, string prefix)
        {
            _sms = sms;
            _prefix = prefix;
        }

        /// <summary>Keeps the item pending and sends a code to the mobile; returns its pin.</summary>
        public string Add(T item, string mobile)
        {
            var entry = new Entry { item = item, mobile = mobile };
            string pin;
            lock (_entries)
            {
                pin = _prefix + ++_last;
                _entries[pin] = entry;
            }
            Send(entry);
            return pin;
        }

        public string Mobile(string pin)
        {
            lock (_entries)
                return _entries.TryGetValue(pin, out var entry) ? entry.mobile : null;
        }

        public T Item(string pin)
        {
            lock (_entries)
                return _entries.TryGetValue(pin, out var entry) ? entry.item : default;
        }

        /// <summary>The item once the right code comes back (it is then no longer pending); default otherwise.</summary>
        public T Verify(string pin, string code)
        {
            lock (_entries)
            {
                if (!_entries.TryGetValue(pin, out var entry) || entry.code != code)
                    return default;
                _entries.Remove(pin);
                return entry.item;
            }
        }

        /// <summary>Maps the routes that send the code again (…/{pinno}/resend) and to another mobile (…/{pinno}/mobile).</summary>
        public void MapResend(WebApplication app, string route)
        {
            app.MapPost(route + "/{pinno}/resend", (string pinno) =>
            {
                Entry entry;
                lock (_entries)
                    if (!_entries.TryGetValue(pinno, out entry))
                        return Results.NotFound();
                Send(entry);
                return Results.Ok();
            });

            app.MapPost(route + "/{pinno}/mobile", (string pinno, MobileChange change) =>
            {
                if (string.IsNullOrWhiteSpace(change.mobile))
                    return Results.BadRequest("a mobile is needed");
                Entry entry;
                lock (_entries)
                    if (!_entries.TryGetValue(pinno, out entry))
                        return Results.NotFound();
                entry.mobile = change.mobile;
                Send(entry);
                return Results.Ok();
            });
        }

        private void Send(Entry entry)
        {
            entry.code = Random.Shared.Next(1000, 10000).ToString();
            _sms.Send(entry.mobile, "Your NRI verification code is " + entry.code);
        }
    }

    public class MobileChange
    {
        public string mobile { get; set; }
    }
}
