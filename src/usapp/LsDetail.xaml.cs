using Plugin.FilePicker.Abstractions;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.InputKit.Shared.Controls;
using usapp.UI;
using usapp.Auth.Interfaces;
using usapp.Helpers;
using usapp.Models;
using usapp.Services;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.MapsPlugin.Abstractions;
using Plugin.MapsPlugin;
using usapp.Models.Common;
using Rg.Plugins.Popup.Pages;
using Newtonsoft.Json;

namespace usapp {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LsDetail : ContentPage {

        public LsDetail () {
            // InitializeComponent builds the layout from the markup file; controls named there
            // stay null until it returns, so it must run first.
            InitializeComponent ();
        }
    }
}
