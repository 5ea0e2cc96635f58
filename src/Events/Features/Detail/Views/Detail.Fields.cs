using Xamarin.Forms;

using NRIApp.Events.Features.Detail.ViewModels;
using NRIApp.Helpers;
using NRIApp.Events.Models;
using Xamarin.Forms.Xaml;

namespace NRIApp.Events.Features.Detail.Views
{
    public partial class Detail : ContentPage
    {
        private int originReport;
        /// <summary>A free event: register rather than buy.</summary>
        private bool isFreeEvent;
        /// <summary>The widths of the quantity rows' cells, from the page's width.</summary>
        private double width1, width2, width3, width4, width5, width6;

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
