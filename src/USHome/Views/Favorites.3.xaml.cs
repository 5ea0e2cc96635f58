using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.USHome.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Favorites : ContentPage
    {
        /// <summary>
        /// Builds the page from its compiled XAML; InitializeComponent must run before controls are
        /// used.
        /// </summary>
        public Favorites()
        {
            InitializeComponent();
        }
    }
}
