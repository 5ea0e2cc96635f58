using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace NRIApp.Events
{
    /// <summary>The signed-in user as the events server knows them.</summary>
    public static class Constants
    {
        /// <summary>The signed-in user's email, which the events server takes as the user's id; empty while signed out.</summary>
        public static string useremailid => Application.Current.Properties.TryGetValue("user_email", out object email) ? (string)email : "";
    }

    public static class Extensions
    {
        public static string RemoveHTMLTags(string html) => Regex.Replace(html ?? "", "<[^>]*>", "");
    }
}

namespace NRIApp.Helpers.DependencyServices
{
    /// <summary>Where a platform keeps the files that HTML shown in a WebView refers to; the platform registers it.</summary>
    public interface IBaseUrl
    {
        string Get();
    }
}

namespace NRIApp.Events.Services
{
    /// <summary>Pushes pages on the app's navigation stack.</summary>
    public class NaviServices
    {
        public static NaviServices Instance { get; } = new NaviServices();

        public System.Threading.Tasks.Task PushAsync(Page page, string title)
        {
            page.Title = title;
            return Application.Current.MainPage.Navigation.PushAsync(page);
        }
    }
}
