using Xamarin.Forms.Maps;

namespace NRIApp.Controls
{
    /// <summary>A map centred on Position.</summary>
    public class CustomMap : Map
    {
        public Position Position { get; set; }
    }
}
