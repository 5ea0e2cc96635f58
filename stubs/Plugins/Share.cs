// Stand-in for the Plugin.Share package (not served here): what is shared goes to the phone's
// share sheet, which the phone stand-in prints.
using System;
using System.Threading.Tasks;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }

    public interface IShare
    {
        Task<bool> Share(ShareMessage message);
    }
}

namespace Plugin.Share
{
    public class CrossShare : Abstractions.IShare
    {
        public static Abstractions.IShare Current { get; } = new CrossShare();

        /// <summary>The phone's share sheet.</summary>
        public Action<Abstractions.ShareMessage> Sheet { get; set; }

        public Task<bool> Share(Abstractions.ShareMessage message)
        {
            Sheet?.Invoke(message);
            return Task.FromResult(Sheet != null);
        }
    }
}
