/*
 * Builds the row template for a list of company benefits: each item shows a fixed green check
 * image beside a grey label bound to its "benefits" value. The label's style is looked up by key,
 * first in the page's resources and then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using NRIApp.LocalJobs.Features.Detail.ViewModels;

namespace NRIApp.LocalJobs.Features.Detail.Views
{
	public partial class CompanyProfile : global::Xamarin.Forms.ContentPage
	{
		private DataTemplate CreateBenefitTemplate ()
		{
			// The factory runs once per displayed item, so each row gets its own image, label and
			// layout.
			return new DataTemplate (() =>
			{
				var checkImage = new Image
				{
					Source = "CheckedGreen.png",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HeightRequest = 14d,
					WidthRequest = 14d
				};

				var benefitLabel = new Label ();
				benefitLabel.SetBinding (Label.TextProperty, "benefits");
				benefitLabel.Style = FindStyle ("FontRegular");
				// Values set directly here take precedence over the same properties in the
				// looked-up style.
				benefitLabel.FontSize = 14d;
				benefitLabel.HorizontalTextAlignment = TextAlignment.Start;
				benefitLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
				benefitLabel.VerticalOptions = LayoutOptions.Start;
				benefitLabel.TextColor = Color.FromHex ("#818080");

				var row = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Padding = new Thickness (0d, 10d, 0d, 5d)
				};
				row.Children.Add (checkImage);
				row.Children.Add (benefitLabel);

				return new ContentView { Content = row };
			});
		}

		private Style FindStyle (string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue (key, out value))
				return value as Style;
			if (Application.Current != null && Application.Current.Resources != null
				&& Application.Current.Resources.TryGetValue (key, out value))
				return value as Style;
			return null;
		}
	}
}
