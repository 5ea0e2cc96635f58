/*
 * Defines a page whose constructor only builds the layout declared in its XAML markup.
 */
using Plugin.FilePicker.Abstractions;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Newtonsoft.Json;

namespace usapp {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LsDetail : ContentPage {

        public LsDetail () {
            // Creates the XAML-declared controls, so named elements stay null until this call
            // runs.
            InitializeComponent ();
        }
    }
}
