/*
 * Connects a detail page's markup-declared controls to fields and builds the per-item views for
 * its photo and video lists in code. __InitComponentRuntime loads the page's XAML and then looks
 * up each named element into a field of the same name. LoadPhotoTemplate and LoadVideoTemplate
 * each return a ContentView whose tap runs a command taken from the owning list's BindingContext,
 * with the tapped item as parameter. FindConverter supplies the converter the photo image binds
 * through.
 */
namespace NRIApp.DayCare.Features.Detail.Views {
	using System;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class CareDetail : ContentPage {
		void __InitComponentRuntime() {
			// The markup must be loaded before the lookups below, since FindByName searches the
			// element tree it creates; a name absent from the markup leaves its field null.
			this.LoadFromXaml(typeof(CareDetail));
			photourllist = this.FindByName<global::NRIApp.Helpers.HVScrollGridView>("photourllist");
			videourllist = this.FindByName<global::NRIApp.Helpers.HVScrollGridView>("videourllist");
			virtualoptionlist = this.FindByName<global::NRIApp.Helpers.ListviewScrollbar>("virtualoptionlist");
			servicetaglist = this.FindByName<global::NRIApp.Helpers.HVScrollGridView>("servicetaglist");
			additionalservicelist = this.FindByName<global::NRIApp.Helpers.ListviewScrollbar>("additionalservicelist");
			agegrouplist = this.FindByName<global::NRIApp.Helpers.ListviewScrollbar>("agegrouplist");
			languagelist = this.FindByName<global::NRIApp.Helpers.ListviewScrollbar>("languagelist");
			availabletiminglist = this.FindByName<global::NRIApp.Helpers.ListviewScrollbar>("availabletiminglist");
			availabilitylayout = this.FindByName<StackLayout>("availabilitylayout");
			gridlayout = this.FindByName<Grid>("gridlayout");
			reviewdetails = this.FindByName<global::NRIApp.Helpers.HVScrollGridView>("reviewdetails");
			customerrating1 = this.FindByName<Image>("customerrating1");
			customerrating2 = this.FindByName<Image>("customerrating2");
			customerrating3 = this.FindByName<Image>("customerrating3");
			customerrating4 = this.FindByName<Image>("customerrating4");
			customerrating5 = this.FindByName<Image>("customerrating5");
			detailedreview = this.FindByName<StackLayout>("detailedreview");
			workrating1 = this.FindByName<Image>("workrating1");
			workrating2 = this.FindByName<Image>("workrating2");
			workrating3 = this.FindByName<Image>("workrating3");
			workrating4 = this.FindByName<Image>("workrating4");
			workrating5 = this.FindByName<Image>("workrating5");
			valuerating1 = this.FindByName<Image>("valuerating1");
			valuerating2 = this.FindByName<Image>("valuerating2");
			valuerating3 = this.FindByName<Image>("valuerating3");
			valuerating4 = this.FindByName<Image>("valuerating4");
			valuerating5 = this.FindByName<Image>("valuerating5");
			customersubrating1 = this.FindByName<Image>("customersubrating1");
			customersubrating2 = this.FindByName<Image>("customersubrating2");
			customersubrating3 = this.FindByName<Image>("customersubrating3");
			customersubrating4 = this.FindByName<Image>("customersubrating4");
			customersubrating5 = this.FindByName<Image>("customersubrating5");
		}

		object LoadPhotoTemplate() {
			var tapGesture = new TapGestureRecognizer();
			// The command is read from the list's BindingContext rather than the item's, because
			// inside the item view the BindingContext is the item itself, so a plain path would
			// look for the command on each item.
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.photourlclickcommand", source: photourllist));
			// Binding to "." passes the whole tapped item to the command.
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

			var photo = new Image {
				HeightRequest = 120,
				WidthRequest = 120,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start
			};
			// If no "Converter" resource is found, the converter is null and the item is bound to
			// Source unconverted.
			photo.SetBinding(Image.SourceProperty, new Binding(".", converter: FindConverter("Converter")));
			// Bounds (0, 0, 1, 1) with SizeProportional place the image at the origin and give it
			// 1 × the layout's width and height, i.e. the full area.
			AbsoluteLayout.SetLayoutBounds(photo, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(photo, AbsoluteLayoutFlags.SizeProportional);

			var photoLayout = new AbsoluteLayout();
			photoLayout.Children.Add(photo);

			var container = new StackLayout {
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				WidthRequest = 150,
				HeightRequest = 80
			};
			// The gesture sits on the container, so the whole 150 by 80 area is tappable, not just
			// the image.
			container.GestureRecognizers.Add(tapGesture);
			container.Children.Add(photoLayout);

			return new ContentView { Content = container };
		}

		object LoadVideoTemplate() {
			var tapGesture = new TapGestureRecognizer();
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.videourlclickcommand", source: videourllist));
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

			var container = new StackLayout {
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				WidthRequest = 150,
				HeightRequest = 80,
				BackgroundColor = Color.Black
			};
			container.GestureRecognizers.Add(tapGesture);
			// Every video item shows the same play.png; the item's value is used only as the tap's
			// command parameter.
			container.Children.Add(new Image {
				Source = ImageSource.FromFile("play.png"),
				WidthRequest = 80,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center
			});

			return new ContentView { Content = container };
		}

		/// <summary>
		/// Page resources are searched before application resources, so a page-level entry with the
		/// same key wins. The result is null when the key is missing in both, or when the value
		/// found is not an IValueConverter.
		/// </summary>
		IValueConverter FindConverter(string key) {
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			// The null-conditional covers the case where no Application is current.
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			return null;
		}
	}
}
