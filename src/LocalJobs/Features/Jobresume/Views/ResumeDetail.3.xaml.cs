using NRIApp.LocalJobs.Majorlife.UrlConstants;
using NRIApp.LocalJobs.Majorlife.ViewModel;
using NRIApp.LocalJobs.Models;
using Plugin.Media.Abstractions;
using Refit;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Jobresume.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResumeDetail : ContentPage
	{
		/// <summary>
		/// Parameterless constructor; only loads the XAML, so detail content comes from bindings or
		/// members set after construction.
		/// </summary>
		public ResumeDetail()
		{
			// Must run first; named XAML elements are null until it returns.
			InitializeComponent();
		}
	}
}
