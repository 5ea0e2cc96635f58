using System;
using NRIApp.USHome.Models;
using NRIApp.USHome.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NRIApp.USHome.Framework;
using XLabs.Ioc;
using NRIApp.USHome.Data;

namespace NRIApp.USHome.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Favorites : ContentPage
	{
		/// <summary>
		/// Card taps bind to commands on the listservicedata element's BindingContext, not on this
		/// page.
		/// </summary>
		public Favorites ()
		{
            try
            {
                InitializeComponent();

            }
            catch (Exception)
            {
                // Bare throw keeps the original stack trace.
                throw;
            }
            finally
            {

            }
		}
	}
}
