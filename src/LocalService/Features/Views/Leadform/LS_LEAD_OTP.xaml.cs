/*
 * Serves as the OTP step for either a lead form or a response form. Each constructor binds the
 * matching view model and stores the business id and mobile number on that view model's static
 * members. The back button pops the current page's stack to its root.
 */
using System;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.ViewModels;
using NRIApp.USHome.Views;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalService.Features.Views.Leadform
{
	[XamlCompilation ( XamlCompilationOptions.Compile )]
	public partial class LS_LEAD_OTP : ContentPage
	{
		public LS_LEAD_OTP( LS_LEAD_FORM llf , string bizid = null , string pinno = null , string mobileno = null )
		{
			// When offline, the Nointernet page is pushed modally without awaiting, and
			// construction still continues.
			if (!CrossConnectivity.Current.IsConnected)
			{
				Navigation.PushModalAsync ( new Nointernet ( ) );
			}
			InitializeComponent ( );
			BindingContext = new LS_Leadform_VM ( llf , pinno );
			// These are static members, so the values are shared by every instance of the view
			// model.
			LS_Leadform_VM._Businessid = bizid;
			LS_Leadform_VM.Contactnumber = mobileno;
		}

		public LS_LEAD_OTP( LS_RESP_FORM lrf , string bizid = null , string pinno = null , string mobileno = null )
		{
			if ( !CrossConnectivity.Current.IsConnected )
			{
				Navigation.PushModalAsync ( new Nointernet ( ) );
			}
			InitializeComponent ( );
			BindingContext = new LS_Listing_VM ( lrf , pinno );
			LS_Listing_VM._Adid = bizid;
			LS_Listing_VM.Contactnumber = mobileno;
		}

		protected override bool OnBackButtonPressed( )
		{
			var currentpage = LS_ViewModel.GetCurrentPage ( );
			try
			{
				currentpage.Navigation.PopToRootAsync ( );
			}
			catch ( Exception e )
			{

			}
			// Returning true stops the default back navigation.
			return true;
		}
	}
}
