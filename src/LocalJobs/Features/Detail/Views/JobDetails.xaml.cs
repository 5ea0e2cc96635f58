using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Detail.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace NRIApp.LocalJobs.Features.Detail.Views
{
    public partial class JobDetails : ContentPage
    {
        public JobDetails(string adid)
        {
            InitializeComponent();
            BindingContext = new JobDetailsVM(adid);
        }
    }
}
