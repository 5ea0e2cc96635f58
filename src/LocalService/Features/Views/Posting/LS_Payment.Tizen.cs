using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;

namespace NRIApp.LocalService.Features.Views.Posting
{
    public partial class LS_Payment : ContentPage
    {
        
    }
}
