using NRIApp.CommonClasses;
using NRIApp.CommonClasses.CommonServices;
using NRIApp.CommonServices;
using NRIApp.CommonServices.CommonInterface;
using NRIApp.Interface;
using NRIApp.Listings.Features.Delegate;
using NRIApp.Listings.Features.Views;
using NRIApp.Messages.Features.Views;
using NRIApp.MyNeeds.Features.DataView;
using Rg.Plugins.Popup.Extensions;
using NRIApp.CommonClasses.ControlCells;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace NRIApp.MyNeeds.Features.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyNeeds : ContentPage
	{

	}
}
