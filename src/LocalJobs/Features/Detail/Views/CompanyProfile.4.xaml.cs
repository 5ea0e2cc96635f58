namespace NRIApp.LocalJobs.Features.Detail.Views
{
	using System.Runtime.CompilerServices;
	using Acr.UserDialogs;
	using NRIApp.LocalJobs.Features.Detail.ViewModels;
	using Rg.Plugins.Popup.Pages;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
    public partial class CompanyProfile : global::Xamarin.Forms.ContentPage
    {
    }
}
