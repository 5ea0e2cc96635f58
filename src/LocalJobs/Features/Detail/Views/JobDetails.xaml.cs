using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.Helpers;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace NRIApp.LocalJobs.Features.Detail.Views
{
    public partial class JobDetails : ContentPage
    {
    }
}
