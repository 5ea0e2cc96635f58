using Autofac;
using NRIApp.Roommates.Contracts;
using NRIApp.Roommates.Features.Post.ViewModels;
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
        /// <summary>The view models that pages resolve rather than create.</summary>
        public static IContainer IoCContainer { get; private set; }

        public App()
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<LcfViewModel>().As<ILcfViewModel>();
            IoCContainer = builder.Build();
            InitializeComponent();
            MainPage = new NavigationPage(new HomePage());
        }
    }
}
