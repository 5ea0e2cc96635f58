/*
 * Page that creates its own DaycareListingViewModel and makes it the binding context, so the XAML
 * bindings read from that view model instance.
 */
using Newtonsoft.Json.Linq;
using NRIApp.DayCare.Features.List.ViewModels;
using NRIApp.DayCare.Services;
using NRIApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.List.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DaycareListing : ContentPage
    {
        /// <summary>
        /// Same instance as BindingContext, kept with its concrete type.
        /// </summary>
        private DaycareListingViewModel viewModel;

        public DaycareListing()
        {
            InitializeComponent();

            viewModel = new DaycareListingViewModel();
            // Set after InitializeComponent, so the XAML-built controls resolve their bindings
            // against this view model.
            BindingContext = viewModel;
        }

        protected async override void OnAppearing()
        {
        }
        
        protected async override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
