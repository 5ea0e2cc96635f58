using NRIApp.DayCare.Doman.ViewModel.Posts.Categories;
using NRIApp.DayCare.Presentation.ViewModel;
using NRIApp.DayCare.Presentation.ViewModel.Posts.Categories;
using NRIApp.Extensions;
using NRIApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Payment_dc : ContentPage
    {
        /// <summary>
        /// Assigns no BindingContext; every XAML binding stays empty until one is set.
        /// </summary>
        public Payment_dc()
        {
            // Must run before any use of notyidlist1.
            InitializeComponent();
        }
    }
}
