using Xamarin.Forms;

namespace NRIApp.Controls
{
    /// <summary>A box around one field of a form; its look comes from the BorderBasic style.</summary>
    public class Border : ContentView
    {
    }
}
