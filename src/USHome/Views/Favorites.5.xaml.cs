namespace NRIApp.USHome.Views
{
    using Models;

    using NRIApp.Resx;


    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;

    using XLabs.Ioc;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Favorites : ContentPage
    {
    }
}
