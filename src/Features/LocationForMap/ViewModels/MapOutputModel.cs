namespace NRIApp.Features.LocationForMap.ViewModels
{
    /// <summary>A place on the map.</summary>
    public class MapOutputModel
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
        public string placename { get; set; }
    }

    /// <summary>The service location last picked on the map for Post5th.</summary>
    public static class Location
    {
        public static double latitude { get; set; }
        public static double longitude { get; set; }
        public static string placename { get; set; }
    }
}
