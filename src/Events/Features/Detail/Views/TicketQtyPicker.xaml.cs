using Acr.UserDialogs;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Events.Features.Detail.ViewModels;

namespace NRIApp.Events.Features.Detail.Views
{
    /// <summary>The row-wise quantity picker of a ticket type; its view model is the event's detail's.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketQtyPicker : ContentPage
    {
        /// <summary>
        /// Sets no BindingContext; rowwiselist and the selectrowwisevalue tap command bind only
        /// once a caller assigns one.
        /// </summary>
        public TicketQtyPicker()
        {
            InitializeComponent();
        }
    }
}
