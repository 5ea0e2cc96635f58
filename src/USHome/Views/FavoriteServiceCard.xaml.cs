using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.USHome.Views
{
    /// <summary>A saved Local Services business in Favorites; its taps reach the commands of the list that holds it.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavoriteServiceCard : ContentView
    {
        public FavoriteServiceCard()
        {
            InitializeComponent();
        }
    }
}
