/*
 * Shows a compiled XAML page bound to one PensumCollection created with the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace NRIApp.Events.Features
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class dynamicpicker : ContentPage
	{
		readonly Listing.ViewModel.PensumCollection _collection = new Listing.ViewModel.PensumCollection();

		public dynamicpicker()
		{
			InitializeComponent();

			// Assigned after InitializeComponent so the loaded controls inherit it.
			BindingContext = _collection;
		}
	}
}
