using Xamarin.Forms;

using NRIApp.Events.Features.Detail.ViewModels;
using NRIApp.Helpers;
using NRIApp.Events.Models;
using NRIApp.Models;
using Xamarin.Forms.Xaml;

namespace NRIApp.Events.Features.Detail.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Detail : ContentPage
    {
        /// <summary>
        /// The shown code never assigns this field.
        /// </summary>
        public EventlistModel eventlist;
        public Detail ()
        {
            // The view model is built before InitializeComponent, so the XAML bindings resolve
            // against it on first load.
            this.BindingContext = new DetailViewModel(this);
			InitializeComponent();
        }
    }
}
