/*
 * Shows a detail page whose two lists draw each item as a small gray check image beside a label
 * bound to the item's category property. The two row templates differ only in margin, and the
 * page's binding context is a VM_Detail built from the given adid.
 */
using System.Collections.Generic;
using NRIApp.Roommates.Features.List.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Roommates.Features.List.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailRMList : ContentPage
	{
		private static readonly Color CheckedItemTextColor = Color.FromHex("#818080");

		public DetailRMList(string adid)
		{
			InitializeComponent();
			// Templates are assigned after InitializeComponent, because the named lists exist only
			// once the XAML has loaded.
			amenitylist.ItemTemplate = CompactCheckedItemTemplate;
			detaillist.ItemTemplate = PaddedCheckedItemTemplate;
			BindingContext = new VM_Detail(adid, 0, 0, 0);
		}

		/// <summary>
		/// Each read returns a new DataTemplate, and its factory builds a fresh row for every item,
		/// so rows never share views.
		/// </summary>
		private DataTemplate CompactCheckedItemTemplate =>
			new DataTemplate(() => CreateCheckedItem(new Thickness(0, 0, 0, 5)));

		private DataTemplate PaddedCheckedItemTemplate =>
			new DataTemplate(() => CreateCheckedItem(new Thickness(10, 0, 10, 10)));

		private View CreateCheckedItem(Thickness margin)
		{
			var icon = new Image
			{
				Source = "CheckedGray.png",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 14,
				WidthRequest = 14
			};

			var label = new Label
			{
				Style = FindStyle("FontRegular"),
				FontSize = 14,
				HorizontalTextAlignment = TextAlignment.Start,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Start,
				TextColor = CheckedItemTextColor
			};
			label.SetBinding(Label.TextProperty, "category");

			var row = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Margin = margin
			};
			row.Children.Add(icon);
			row.Children.Add(label);

			return new ContentView { Content = row };
		}

		/// <summary>
		/// Page resources are checked before application resources; a missing key or a non-Style
		/// value yields null.
		/// </summary>
		private Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value as Style;
			if (Application.Current != null && Application.Current.Resources != null
				&& Application.Current.Resources.TryGetValue(key, out value))
				return value as Style;
			return null;
		}
	}
}
