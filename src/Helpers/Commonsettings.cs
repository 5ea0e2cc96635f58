namespace NRIApp.Helpers
{
    /// <summary>
    /// Settings read across the app: the server's address and the signed-in user's place.
    /// </summary>
    public static class Commonsettings
    {
        /// <summary>Base address of every service call, read at call time.</summary>
        public static string ApiBaseUrl = "http://localhost:5000";

        public static string UserPid = "0";
        public static string Usercity = "Dallas";
        public static string Userstatecode = "TX";
        public static string Usercityurl = "dallas-tx";
    }
}
