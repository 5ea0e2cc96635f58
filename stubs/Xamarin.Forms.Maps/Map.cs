// Stand-in for the Xamarin.Forms.Maps package (not served here): a map view that keeps its map
// type; without a platform it draws nothing.
namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public enum MapType
    {
        Street,
        Satellite,
        Hybrid
    }

    public class Map : View
    {
        public static readonly BindableProperty MapTypeProperty =
            BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);

        public MapType MapType { get => (MapType)GetValue(MapTypeProperty); set => SetValue(MapTypeProperty, value); }
    }
}
