/*
 * A Xamarin.Forms content page that holds public references to its entries, labels, lists and
 * layouts, plus helpers that build list rows. CreateBaseOptionCell builds a row with an icon and a
 * text label, each bound to an item property. CreateStyledOptionCell reuses that row and applies a
 * "FontRegular" style, which FindStyle looks up first in the page's resources and then in the
 * application's resources.
 */
using System.Collections.Generic;
using NRIApp.Controls;
using NRIApp.DayCare.Features.Post.Models;
using NRIApp.DayCare.Features.Post.ViewModels;
using NRIApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.DayCare.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostFirst : ContentPage
    {
        /// <summary>
        /// Public handles to the page's inputs, pickers, lists and layouts, so other code holding
        /// the page instance can read or change these controls directly.
        /// </summary>
        public CustomEntry txtminsal;
        public CustomEntry txtmaxsal;
        public Label Paytypetxt;
        public StackLayout otherproviderlayout;
        public StackLayout needservicelayout;
        public StackLayout agegrouplayout;
        public StackLayout jobtypelayout;
        public Label establishyeartxtID;
        public ListView genderlistid;
        public Label paidexperienceyrtxt;
        public Editor workdescription;
        public ListView liveoutpreferencelist;
        public StackLayout languagelayout;
        public StackLayout addnewlanguagevisible;
        public CustomEntry addnewskillstxt;
        public Label activitytxt;
        public StackLayout activitylayout;
        public StackLayout certificationlayout;
        public Label replyperiodtxt;
        public ListView drivelistid;
        public ListView vehiclelistid;
        public ListView licenselistid;
        public Label Needfrom;
        public Label NeedTo;
        public Button checkall;
        public Button uncheckall;
        public Button weekdays;
        public Button weekends;
        public StackLayout dayschedulelist1;
        public StackLayout dayschedulelist2;
        public StackLayout dayschedulelist3;
        public StackLayout dayschedulelist4;
        public StackLayout dayschedulelist5;
        public StackLayout dayschedulelist6;
        public StackLayout dayschedulelist7;
        public Label selectedcarecenterdaytxt;
        public HVScrollGridView addhourstimingslist;
        public StackLayout contentlayout;
        public ListviewScrollbar paytypelist;
        public ListviewScrollbar paidexperiencelist;
        public ListviewScrollbar replyperiodlist;
        public ListviewScrollbar establishyearlist;
        public ListviewScrollbar dcdaylist;
        public ListviewScrollbar dcfromhourpickerlist;
        public ListviewScrollbar dctohourpickerlist;
        /// <summary>The documents of the checklist, which PostFirstvm hands the page.</summary>
        public List<OptionItem> page1docs;
        /// <summary>
        /// Holds the page's PostFirstvm. FindStyle declares a local named value, which hides this
        /// field inside that method.
        /// </summary>
        private PostFirstvm value;

        /// <summary>
        /// Each row binds to its item through the row's BindingContext, so the items need
        /// tsetvalimg for the icon source and tsetval for the text. A row item without those
        /// properties gets no image or text, and no error is raised.
        /// </summary>
        private static ViewCell CreateBaseOptionCell()
        {
            // The 5-unit top and bottom padding spaces rows apart, with no horizontal inset.
            var optionlayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 5)
            };

            var optionimage = new Image
            {
                HeightRequest = 24,
                WidthRequest = 24
            };
            optionimage.SetBinding(Image.SourceProperty, "tsetvalimg");
            optionlayout.Children.Add(optionimage);

            var optiontext = new Label
            {
                FontSize = 14,
                TextColor = Color.Black
            };
            optiontext.SetBinding(Label.TextProperty, "tsetval");
            optionlayout.Children.Add(optiontext);

            return new ViewCell { View = optionlayout };
        }

        /// <summary>
        /// If FindStyle returns null, the label's style is set to null and the row keeps the base
        /// cell's font size and color.
        /// </summary>
        private ViewCell CreateStyledOptionCell()
        {
            var cell = CreateBaseOptionCell();
            var optionlayout = (StackLayout)cell.View;
            // Index 1 is the label because CreateBaseOptionCell adds the image first. Adding or
            // reordering children there breaks this cast.
            var optiontext = (Label)optionlayout.Children[1];
            optiontext.Style = FindStyle("FontRegular");
            return cell;
        }

        /// <summary>
        /// Page resources win over application resources. A key found on the page but not mapped to
        /// a Style returns null without checking the application. For example, a page-level
        /// "FontRegular" Color hides an application-level "FontRegular" Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            // The null-conditional guard handles the case where no Application.Current exists, so
            // the lookup returns null instead of throwing.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
