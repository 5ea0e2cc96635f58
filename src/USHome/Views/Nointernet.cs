using Plugin.Connectivity;
using Xamarin.Forms;

namespace NRIApp.USHome.Views
{
    /// <summary>Shown over a page that needs the network while there is none; Retry closes it once the network is back.</summary>
    public class Nointernet : ContentPage
    {
        public Nointernet()
        {
            var retry = new Button { Text = "Retry" };
            retry.Clicked += async (sender, e) =>
            {
                if (CrossConnectivity.Current.IsConnected)
                    await Navigation.PopModalAsync();
            };
            Content = new StackLayout
            {
                Padding = 20,
                Children = { new Image { Source = "NoInternetBg.png" }, new Label { Text = "There seems to be a problem with your network connection." }, retry }
            };
        }
    }
}
