using Acr.UserDialogs;
using Newtonsoft.Json;
using NRIApp.Api;
using NRIApp.Analytics;
using NRIApp.Events.Features.LandingPage.ViewModels;
using NRIApp.Services;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Common.RepoModel;
using NRIApp.Events.Features.Detail.ViewModels;

namespace NRIApp.Events.Features.Detail.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Detail : ContentPage
    {
        /// <summary>
        /// Sets no BindingContext; rowwiselist and the selectrowwisevalue tap command bind only
        /// once a caller assigns one.
        /// </summary>
        public Detail()
        {
            InitializeComponent();
        }
    }
}
