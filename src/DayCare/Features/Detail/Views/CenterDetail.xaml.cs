/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; it only loads that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Detail.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CenterDetail : ContentPage
    {
        public CenterDetail()
        {
            // Builds the controls declared in XAML; named elements are unusable before this call.
            InitializeComponent();
        }
    }
}
