/*
 * Sets up the rentals list page: after the XAML and layout are initialized, it binds the Rental
 * list view to Rentallist and gives the page a new VMRentalList, which starts its first load at
 * once.
 */
using NRIApp.Rentals.Features.List.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Rentals.Features.List.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RentalList : ContentPage
    {
        private Label Availablelistcount;
        private ListView Rental;
        private ActivityIndicator listingloader;
        private StackLayout stacknoblk;

        public RentalList()
        {
            InitializeComponent();
            InitializeLayout();
            Title = "Rentals";
            // The binding is set by path first and resolves once BindingContext is assigned on the
            // next line.
            Rental.SetBinding(ListView.ItemsSourceProperty, "Rentallist");
            BindingContext = new VMRentalList();
        }

        /// <summary>Opens the ad's detail, as a tap on its row does.</summary>
        private void rentalListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The selection event also fires with a null item when the selection is cleared, and
            // that case must not open a detail page.
            if (e.SelectedItem != null)
                ((VMRentalList)BindingContext).DetailCommand.Execute(e.SelectedItem);
        }

        /// <summary>Builds a row of Rental from the card of RentalList.xaml.</summary>
        private sealed class ItemTemplateLoader
        {
            internal object[] parentValues;
            internal RentalList root;
            /// <summary>
            /// Each call creates a new row from rentalListView's item template.
            /// </summary>
            internal object LoadDataTemplate() => root.rentalListView.ItemTemplate.CreateContent();
        }
    }
}
