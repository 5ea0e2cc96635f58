using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Newtonsoft.Json;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace NRIApp.LocalService.Features.Views.Detail
{
    /// <summary>The doubts asked about an online class, with their answers; its view model is the class's.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LS_Online_Doubts : ContentPage
    {
        public LS_Online_Doubts()
        {
            // Builds the XAML tree; lblTitle, listViewContent and listView stay null until this
            // runs.
            InitializeComponent();
        }

        /// <summary>A tapped row only shows what it already shows; the selection is cleared.</summary>
        private void OnListItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
