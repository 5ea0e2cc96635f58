using EA.Models;
using NRIApp.Models;
using NRIApp.Popup;
using NRIApp.USHome.Utilities;
using NRIApp.USHome.ViewModels;
using NRIApp.Utilities;
using NRIApp.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.USHome.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Favorites : ContentPage
	{
	}
}
