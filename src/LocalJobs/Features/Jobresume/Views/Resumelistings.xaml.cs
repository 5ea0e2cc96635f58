using NRIApp.Constants;
using NRIApp.LocalJobs.Features.Common.Models;
using NRIApp.LocalJobs.Features.Common.ViewModel;
using NRIApp.LocalJobs.Features.Dashboard.Views;
using NRIApp.LocalJobs.Features.JobFilter.Views;
using NRIApp.LocalJobs.Features.JobListingTemplets;
using NRIApp.LocalJobs.Features.Jobresume.ViewModels;
using NRIApp.LocalJobs.Features.Login.Views;
using NRIApp.LocalJobs.Features.SavedJobs.ViewModels;
using NRIApp.LocalJobs.Models;
using NRIApp.Services.Utls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Jobresume.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Resumelistings : ContentPage
    {

        /// <summary>
        /// Builds the resume list page; the view model owns the list, filter count, busy state and
        /// the empty and no-connection panels, all bound by name from the XAML.
        /// </summary>
        public Resumelistings()
        {
            InitializeComponent();
            // Set after InitializeComponent so the named XAML elements exist before bindings
            // resolve against jobResumeVm.
            BindingContext = new jobResumeVm();
        }
    }
}
