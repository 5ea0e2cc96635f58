using NRIApp.Models;
using NRIApp.LocalService;
using NRIApp.LocalService.Models;
using NRIApp.LocalService.Features.ViewModels.Detail;
using NRIApp.LocalService.Features.Views.Profile;
using NRIApp.LocalService.Features.Views.Popups;
using NRIApp.LocalService.Features.Views.CustomCells;
using Plugin.FilePicker;
using Plugin.Media;
using Plugin.Share;
using Refractored.XamForms.PullToRefresh;
using Rg.Plugins.Popup.Extensions;
using NRIApp.Helpers;
using NRIApp.Config;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using NRIApp.Services;
using static NRIApp.LocalService.Constants;

namespace NRIApp.LocalService.Features.Views.Detail
{
     public partial class LS_Online_Detail : ContentPage
	{
	}
}
