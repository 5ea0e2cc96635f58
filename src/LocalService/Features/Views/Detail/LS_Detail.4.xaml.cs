using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalService.Features.Views.Detail
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LS_Detail : ContentPage
	{
		public LS_Detail ()
		{
			InitializeComponent ();
		}

		private DataTemplate CreateTagTemplate ()
		{
			// The factory runs once per item, so every row gets its own image and label.
			return new DataTemplate (() =>
			{
				var checkImage = new Image
				{
					Source = "CheckedGray.png",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HeightRequest = 14,
					WidthRequest = 14
				};

				var tagLabel = new Label ();
				// "tag" is resolved against each item's binding context.
				tagLabel.SetBinding (Label.TextProperty, "tag");
				tagLabel.Style = FindStyle ("FontRegular");
				tagLabel.FontSize = 12;
				tagLabel.HorizontalTextAlignment = TextAlignment.Start;
				tagLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
				tagLabel.VerticalOptions = LayoutOptions.Start;
				tagLabel.TextColor = Color.FromRgb (129, 128, 128);

				var row = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Padding = new Thickness (0, 0, 0, 5)
				};
				row.Children.Add (checkImage);
				row.Children.Add (tagLabel);

				return new ContentView { Content = row };
			});
		}

		/// <summary>
		/// Looks in the page's resources first, then the application's. Returns null when neither
		/// has the key or the value is not a Style.
		/// </summary>
		private Style FindStyle (string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue (key, out value))
				return value as Style;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value as Style;
			return null;
		}
	}
}
