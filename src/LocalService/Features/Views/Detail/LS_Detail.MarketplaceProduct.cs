/*
 * Code-behind for a marketplace product detail page. The constructor takes a view model and the
 * selected sub-category item, and makes the view model the page's binding context. It fills the
 * review list from the first detail entry and then asks the view model to load. PostCount toggles
 * the item's like state, updates the count label and sends the change through the view model.
 * LoadReviewTemplate builds one review row in code, and its share and comment taps reach the
 * page's view model through the review list's binding context.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Connectivity;
using NRIApp.LocalService.Features.ViewModels;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalService.Features.Views.Detail
{
	public partial class LS_Detail : ContentPage
	{
		/// <summary>
		/// Event payloads for the page's button handlers; each carries the Id of the item the tap
		/// concerns.
		/// </summary>
		public class callbtnclickEventArgs : EventArgs
		{
			public long Id;
		}
		public class sharebtnclickEventArgs : EventArgs
		{
			public long Id;
			public string Link;
		}
		public class callpopclickEventArgs : EventArgs
		{
			public long Id;
		}
		/// <summary>
		/// Adds upid alongside Id, so a handler receives both identifiers from one tap.
		/// </summary>
		public class attendingbtnclickEventArgs : EventArgs
		{
			public long Id;
			public long upid;
		}
		/// <summary>
		/// Adds an Entry string and a Type string to the two identifiers for symbol taps.
		/// </summary>
		public class symbolbtnclickEventArgs : EventArgs
		{
			public long Id;
			public long upid;
			public string Entry;
			public string Type;
		}

		/// <summary>
		/// These are public delegate fields rather than events, so outside code can assign or
		/// invoke them directly.
		/// </summary>
		public EventHandler<callbtnclickEventArgs> callbtnclick;
		public EventHandler<sharebtnclickEventArgs> sharebtnclick;
		public EventHandler<callpopclickEventArgs> callpopclick;
		public EventHandler<attendingbtnclickEventArgs> attendingbtnclick;
		public EventHandler<symbolbtnclickEventArgs> symbolbtnclick;
		public string Latitude, longitude;
		public LS_MarketPlaceSubCategoryItems SelectedItem { get; set; }
		public LS_HomeProductViewModel Viewmodel;

		/// <summary>
		/// The item is stored before the binding context is set, so PostCount can use it once the
		/// page is live.
		/// </summary>
		public LS_Detail(LS_HomeProductViewModel vm,LS_MarketPlaceSubCategoryItems selecetditem)
		{
			InitializeComponent();
            SelectedItem = selecetditem;
			Viewmodel = vm;
			BindingContext = Viewmodel;

			// Reviews come from the first detail entry only; FirstOrDefault returns null on an
			// empty list, and the .rev access then throws, so the list must hold an entry here.
			listbizreview.ItemsSource = Viewmodel.LS_HomeDetailList.FirstOrDefault().rev;

			// Runs after the binding context and review source are in place.
			Viewmodel.loadChange();
        }

		/// <summary>
		/// Entry 0 means the item is not yet liked and the call likes it; any other value unlikes
		/// it and is sent as 1. For example, with count 5, Entry 0 gives count 6 and like "1",
		/// while Entry 2 gives count 4, like "2", and sends Entry 1.
		/// </summary>
		async Task<int> PostCount(long Id, long Uid, int Entry)
		{
			try
			{
				if (Entry == 0)
				{
					SelectedItem.count = SelectedItem.count + 1;
					SelectedItem.like = "1";

				}
				else
				{
					Entry = 1;
					SelectedItem.count = SelectedItem.count - 1;
					SelectedItem.like = "2";
				}
				// The label is changed before the server call. If that call throws, the exception
				// is only logged, and the local count and like stay changed.
				lblLikecount.Text = SelectedItem.count.ToString();

				await Viewmodel.MarketPalceProductTokenUpdate(Id, Uid, Entry);
				
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
			}
			// Returns the local count even when the update failed.
			return SelectedItem.count;
		}

		/// <summary>
		/// Each row's own binding context is one review item, so bindings without a source read
		/// that item's properties.
		/// </summary>
		View LoadReviewTemplate()
		{
			var photo = new Image
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Aspect = Aspect.Fill
			};
			photo.SetBinding(Image.SourceProperty, new Binding("photourl"));

			var photoFrame = new Frame
			{
				BackgroundColor = Color.Blue,
				WidthRequest = 50,
				HasShadow = false,
				HeightRequest = 50,
				CornerRadius = 25,
				HorizontalOptions = LayoutOptions.Start,
				Padding = new Thickness(0),
				Content = photo
			};
			// The photo frame and the initials frame are driven by two separate flags, imgvisible
			// and imgnovisible, so the item decides which avatar appears.
			photoFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("imgvisible"));

			var initials = new Label
			{
				FontSize = 26,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.White
			};
			initials.SetBinding(Label.TextProperty, new Binding("imgtext"));
			initials.SetBinding(VisualElement.IsVisibleProperty, new Binding("imgnovisible"));

			var initialsFrame = new Frame
			{
				BackgroundColor = Color.Blue,
				WidthRequest = 50,
				HasShadow = false,
				HeightRequest = 50,
				CornerRadius = 25,
				HorizontalOptions = LayoutOptions.Start,
				Padding = new Thickness(0),
				Content = initials
			};
			initialsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("imgnovisible"));

			var contributor = new Label
			{
				FontSize = 16,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = Color.FromHex("#222222")
			};
			contributor.SetBinding(Label.TextProperty, new Binding("contributor"));

			var ratedLabel = new Label
			{
				Text = "Rated ",
				FontSize = 11,
				TextColor = Color.FromHex("#888888"),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			};

			var rating = new Label
			{
				FontSize = 10,
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			};
			rating.SetBinding(Label.TextProperty, new Binding("rating"));

			var ratingFrame = new Frame
			{
				BackgroundColor = Color.FromHex("#45A455"),
				HasShadow = false,
				CornerRadius = 2,
				Padding = new Thickness(5, 3, 5, 3),
				Content = rating
			};

			var ratingRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.StartAndExpand
			};
			ratingRow.Children.Add(ratedLabel);
			ratingRow.Children.Add(ratingFrame);

			var ratingHolder = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			ratingHolder.Children.Add(ratingRow);

			var details = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			details.Children.Add(contributor);
			details.Children.Add(ratingHolder);

			var header = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};
			header.Children.Add(photoFrame);
			header.Children.Add(initialsFrame);
			header.Children.Add(details);

			var description = new Label
			{
				FontSize = 16,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = Color.FromHex("#888888")
			};
			description.SetBinding(Label.TextProperty, new Binding("Pagedescription"));

			var descriptionHolder = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			descriptionHolder.Children.Add(description);

			var shareTap = new TapGestureRecognizer();
			// The command lives on the page's view model, not on the review item, so it is bound
			// through listbizreview's BindingContext. No CommandParameter is set for this tap.
			shareTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShareLinkcommand", source: listbizreview));

			var shareButton = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			// The tap is on the whole share stack, so both the icon and the text respond.
			shareButton.GestureRecognizers.Add(shareTap);
			shareButton.Children.Add(new Image
			{
				Source = "share2.png",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 20,
				WidthRequest = 20
			});
			shareButton.Children.Add(new Label
			{
				Text = "Share",
				FontSize = 14,
				HorizontalTextAlignment = TextAlignment.Start,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.FromHex("#888888")
			});

			var separator = new BoxView
			{
				WidthRequest = 1,
				BackgroundColor = Color.White,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.Start
			};

			var commentLabel = new Label
			{
				Text = "Comment",
				FontSize = 14,
				HorizontalTextAlignment = TextAlignment.Start,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.FromHex("#888888")
			};
			var commentTap = new TapGestureRecognizer();
			// Like share, this command is resolved through the list's binding context to reach the
			// view model.
			commentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Reviewcomment", source: listbizreview));
			// The "." binding passes the review item itself, so the command knows which review was
			// tapped.
			commentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			// This recognizer is on the label alone, so a tap on the comment icon does not fire
			// it.
			commentLabel.GestureRecognizers.Add(commentTap);

			var commentButton = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			commentButton.Children.Add(new Image
			{
				Source = "comment.png",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 20,
				WidthRequest = 20
			});
			commentButton.Children.Add(commentLabel);

			var actions = new StackLayout
			{
				BackgroundColor = Color.FromHex("#F3F1F2"),
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(0, 15, 0, 0)
			};
			actions.Children.Add(shareButton);
			actions.Children.Add(separator);
			actions.Children.Add(commentButton);

			var bottomLine = new BoxView
			{
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				BackgroundColor = Color.FromHex("#ECF2F4")
			};

			// Rows stack top to bottom: avatar and rating header, description, action bar, then a
			// one-pixel divider.
			var body = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(0, 15, 0, 0)
			};
			body.Children.Add(header);
			body.Children.Add(descriptionHolder);
			body.Children.Add(actions);
			body.Children.Add(bottomLine);

			return new ContentView
			{
				Content = body
			};
		}
	}
}
