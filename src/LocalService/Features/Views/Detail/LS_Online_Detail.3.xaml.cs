using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Plugin.Connectivity;
using NRIApp.Features.Services;
using Newtonsoft.Json;
using NRIApp.Features.Model;
using NRIApp.Utils;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace NRIApp.LocalService.Features.Views.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LS_Online_Detail : ContentPage
    {
        public LS_Online_Detail()
        {
            // Builds the XAML tree; lblTitle, listViewContent and listView stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
