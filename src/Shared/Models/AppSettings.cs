using System.Resources;

namespace NRIApp.Shared.Models
{
    /// <summary>The user's place (the city's centre until a place is picked on the map) and what the pages hand on.</summary>
    public static class AppSettings
    {
        public static double Latitude = 32.7767, Longitude = -96.797;
        public static double LastKnownLatitude, LastKnownLongitude;
        public static string LastKnownCity = "Dallas, TX";
        /// <summary>The page that opened the location picker.</summary>
        public static string Navigationmodel;
        /// <summary>The text that MessageInterface.displalytoast shows.</summary>
        public static string ToastMessage;
    }

    /// <summary>The app's texts by key, from Shared/Resx/AppResources.resx.</summary>
    public static class LocalizeResources
    {
        private static readonly ResourceManager Texts = new ResourceManager("NRIApp.Shared.Resx.AppResources", typeof(LocalizeResources).Assembly);

        public static string Localize(string key) => Texts.GetString(key) ?? key;
    }

    /// <summary>The platform's toast, showing AppSettings.ToastMessage.</summary>
    public interface MessageInterface
    {
        void displalytoast();
    }
}
