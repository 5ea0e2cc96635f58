/*
 * Sets up the detail page after its XAML loads by giving every list view an item template. The
 * days and timings lists share one inline template that shows a gray check icon beside the item
 * text, and the other lists get templates built by separate factory methods.
 */
using NRIApp.Features.CareDetails.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Detail.Views
{
    public partial class CareDetail : ContentPage
    {
        public CareDetail()
        {
            // Must run first: the named list views used below are only assigned by
            // InitializeComponent, so setting templates earlier would hit null fields.
            InitializeComponent();
            
            // The factory runs once per row, so each cell gets its own icon, label and layout even
            // though two lists share this template.
            var checkItemTemplate = new DataTemplate(() =>
            {
                Image checkIcon = new Image()
                {
                    HeightRequest = 14,
                    WidthRequest = 14,
                    Source = "CheckedGray.png",
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Label itemLabel = new Label()
                {
                    FontSize = 12,
                    Style = (Style)Application.Current.Resources["FontRegular"],
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions=LayoutOptions.StartAndExpand,
                    VerticalOptions=LayoutOptions.Start,
                    TextColor=Color.FromHex("#818181")
                };
                // Binding to "." uses the whole item as the label text, so each item must display
                // directly as text.
                itemLabel.SetBinding(Label.TextProperty, ".");
                StackLayout stackLayout = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding=new Thickness(0,0,0,5),
                    Children = { checkIcon,itemLabel },
                };

               
                // With no margin, padding or shadow, the frame only wraps the row and adds no
                // visible border.
                Frame frame = new Frame() { Content = stackLayout, Margin= new Thickness(0),Padding= new Thickness(0),HasShadow=false };
                return new ViewCell { View = frame };
            });

            DaysListView.ItemTemplate = checkItemTemplate;
            TimingsListView.ItemTemplate = checkItemTemplate;
            photourllist.ItemTemplate = new DataTemplate(LoadPhotoTemplate);
            videourllist.ItemTemplate = new DataTemplate(LoadVideoTemplate);
            servicetaglist.ItemTemplate = new DataTemplate(LoadCheckItemView);
            // Chained assignment hands both lists one DataTemplate instance.
            availabletiminglist.ItemTemplate = agegrouplist.ItemTemplate = new DataTemplate(LoadFramedCheckItemCell);
            languagelist.ItemTemplate = additionalservicelist.ItemTemplate = virtualoptionlist.ItemTemplate = new DataTemplate(LoadCheckItemCell);
            reviewdetails.ItemTemplate = new DataTemplate(CreateReviewItemView);
        }
    }
}
