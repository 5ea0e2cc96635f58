namespace Api
{
    /// <summary>Stand-in for the SMS gateway: a text "sent" to a mobile is written to the server's log and kept.</summary>
    public class Sms
    {
        private readonly ILogger<Sms> _log;

        public Sms(ILogger<Sms> log) { _log = log; }

        /// <summary>Every text sent, the newest last.</summary>
        public List<(string to, string text)> Sent { get; } = new List<(string, string)>();

        public void Send(string to, string text)
        {
            lock (Sent) Sent.Add((to, text));
            _log.LogInformation("SMS to {to}: {text}", to, text);
        }
    }
}
