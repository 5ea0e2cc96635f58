/*
 * Page that lists resumes, giving each row a cell made by CreateResumeCell and binding to a new
 * jobResumeVm.
 */
using NRIApp.LocalJobs.Features.Jobresume.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Jobresume.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Resumelistings : ContentPage
    {

        public Resumelistings()
        {
            InitializeComponent();
            // The named list view is only created by InitializeComponent, so its template can be
            // set only after that call.
            JobsresumeListview.ItemTemplate = new DataTemplate(CreateResumeCell);
            BindingContext = new jobResumeVm();
        }
    }
}
