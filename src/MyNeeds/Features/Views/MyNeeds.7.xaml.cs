using Refractored.XamForms.PullToRefresh;
using NRIApp.Configuration.ConfigUseCases;
using NRIApp.ExceptionHandling;
using NRIApp.MyNeeds.Features.Model;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.AnalyticsServices;
using NRIApp.ConnectionServices;

namespace NRIApp.MyNeeds.Features.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyNeeds : ContentPage
    {
    }
}
