// Stand-in for the Acr.UserDialogs package (not served here): the loading overlay, as a state
// that the phone stand-in can read.
namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void ShowLoading(string title = null);
        void HideLoading();
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>The loading overlay's title while it shows, else null.</summary>
        public string Loading { get; private set; }

        public void ShowLoading(string title = null) => Loading = title ?? "";
        public void HideLoading() => Loading = null;
    }
}
