using NRIApp.DayCare.Features.Post.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Payment_dc : ContentPage
    {
        public Payment_dc()
        {
            // Must run before any use of the named elements.
            InitializeComponent();
            BindingContext = new Payment_dcvm(this);
            ExpiryYear.ItemTemplate = LoadDataTemplate();
            listdata.ItemTemplate = new DataTemplate(LoadLocationTemplate);
        }

        /// <summary>A saved card is only shown; choosing one selects nothing.</summary>
        private void CardType_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
