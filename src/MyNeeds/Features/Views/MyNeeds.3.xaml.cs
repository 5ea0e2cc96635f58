using NRIApp.ViewsFromURL;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.MyNeeds.Features.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyNeeds : ContentPage
    {
    }
}
