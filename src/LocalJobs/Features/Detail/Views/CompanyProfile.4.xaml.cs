namespace NRIApp.LocalJobs.Features.Detail.Views
{
	using System.Runtime.CompilerServices;
	using Acr.UserDialogs;
	using NRIApp.LocalJobs.Features.Detail.ViewModels;
	using NRIApp.Services;
	using Refractored.XamForms.PullToRefresh;
	using Rg.Plugins.Popup.Pages;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyProfile : global::Xamarin.Forms.ContentPage
    {
    }
}
