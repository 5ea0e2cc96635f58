using NRIApp.USHome.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace NRIApp
{
    /// <summary>
    /// The start of the app: the platform creates it and shows MainPage.
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new NavigationPage(new HomePage());
        }
    }
}
