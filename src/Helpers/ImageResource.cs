/*
 * Gives bindings one shared instance that exposes image file names.
 */
namespace NRIApp.Helpers
{
    /// <summary>Images that pages share.</summary>
    public class ImageResource
    {
        public static ImageResource Instance { get; } = new ImageResource();

        public string CartImage => "cart.png";
    }
}
