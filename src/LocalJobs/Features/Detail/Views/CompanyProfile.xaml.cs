/*
 * Builds the company profile page: the constructor loads the XAML layout, attaches item templates
 * to the job-openings, salary and benefit lists, and then sets a view model created from the
 * company id as the page's binding context. Each job-opening row is built in code by
 * CreateJobOpeningCell, which lays out the role, three icon-and-text info rows (made by
 * CreateInfoRow), a salary line and an apply button, all bound to the row's item. Tapping a row's
 * details or pressing its button runs a command on the page's view model, reached through the list
 * view, with the row's item as the parameter.
 */
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Detail.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Detail.Views
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyProfile : ContentPage
    {
        /// <summary>
        /// Shared by every generated cell; being static, each hex string is parsed once rather than
        /// once per row.
        /// </summary>
        private static readonly Color DarkTextColor = Color.FromHex("#202124");
        private static readonly Color GreyTextColor = Color.FromHex("#878787");
        private static readonly Color SeparatorColor = Color.FromHex("#E7EAEC");
        private static readonly Color SalaryColor = Color.FromHex("#08A182");
        private static readonly Color ApplyButtonColor = Color.FromHex("#F89406");

        public CompanyProfile(string companyid)
        {
            // Must run first: JobopeningListview, salarylist and benefitlist are the named XAML
            // elements, and they are not set until the XAML is loaded.
            InitializeComponent();
            JobopeningListview.ItemTemplate = new DataTemplate(CreateJobOpeningCell);
            salarylist.ItemTemplate = CreateJobItemTemplate();
            benefitlist.ItemTemplate = CreateBenefitTemplate();
            // Set after the templates are attached, so the lists already have their templates when
            // the view model's items are bound to them.
            BindingContext = new CompanyProfileVM(companyid);
        }

        /// <summary>
        /// Looks in the page's own resources first, then the application's, so a page-level
        /// "FontRegular" overrides the app-wide one. It returns null if neither has the key, and
        /// then the controls keep their default style. A resource under that key that is not a
        /// Style makes the cast throw.
        /// </summary>
        private Style GetFontRegularStyle()
        {
            object style;
            if (Resources != null && Resources.TryGetValue("FontRegular", out style))
                return (Style)style;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("FontRegular", out style))
                return (Style)style;
            return null;
        }

        /// <summary>
        /// The DataTemplate calls this for each cell it creates, so every row gets its own control
        /// tree and no view is shared between rows. Relative binding paths inside resolve against
        /// that row's item.
        /// </summary>
        private ViewCell CreateJobOpeningCell()
        {
            var fontRegular = GetFontRegularStyle();

            var outerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5)
            };
            // The row is hidden whenever the item's jobopeningvisible value is false.
            outerLayout.SetBinding(VisualElement.IsVisibleProperty, "jobopeningvisible");

            var contentLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var detailLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10)
            };
            var detailTap = new TapGestureRecognizer();
            // The source is the list view, so the path reaches the page view model through the
            // list's BindingContext rather than the row item, which has no such command; the "."
            // binding below then passes the row item itself as the parameter.
            detailTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.DetailjobsCommandJO", source: JobopeningListview));
            detailTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            detailLayout.GestureRecognizers.Add(detailTap);

            var roleTitleLabel = new Label
            {
                Style = fontRegular,
                FontSize = 14,
                TextColor = DarkTextColor,
                Margin = new Thickness(0, 0, 0, 5)
            };
            roleTitleLabel.SetBinding(Label.TextProperty, "jobrole");
            detailLayout.Children.Add(roleTitleLabel);

            var infoLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            // The second row binds jobrole again, the same property as the title label above, so
            // the role text shows twice in each cell.
            infoLayout.Children.Add(CreateInfoRow("placeholder.png", "address", fontRegular));
            infoLayout.Children.Add(CreateInfoRow("Employee.png", "jobrole", fontRegular));
            infoLayout.Children.Add(CreateInfoRow("Briefcase.png", "experience", fontRegular));
            detailLayout.Children.Add(infoLayout);

            contentLayout.Children.Add(detailLayout);

            var footerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // A one-unit-high line that spans the cell's width and separates the details from the
            // salary and apply row.
            var separator = new BoxView
            {
                BackgroundColor = SeparatorColor,
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            footerLayout.Children.Add(separator);

            var salaryRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 3, 10, 8)
            };

            var salaryLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            var salaryCaptionLabel = new Label
            {
                Text = "Salary",
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 13,
                TextColor = GreyTextColor,
                Style = fontRegular,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            salaryLayout.Children.Add(salaryCaptionLabel);

            // The negative top margin of 5 pulls the amount up toward the "Salary" caption.
            var salaryValueLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, -5, 0, 0)
            };

            // Larger green text for the amount, shown beside the grey salarymode label on the same
            // line.
            var salaryLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 18,
                TextColor = SalaryColor,
                Style = fontRegular,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            salaryLabel.SetBinding(Label.TextProperty, "salary");
            salaryValueLayout.Children.Add(salaryLabel);

            var salaryModeLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 13,
                TextColor = GreyTextColor,
                Style = fontRegular,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            salaryModeLabel.SetBinding(Label.TextProperty, "salarymode");
            salaryValueLayout.Children.Add(salaryModeLabel);

            salaryLayout.Children.Add(salaryValueLayout);
            salaryRow.Children.Add(salaryLayout);

            var applyLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal
            };

            var applyButton = new Button
            {
                Text = "Apply for job",
                FontSize = 11,
                Margin = new Thickness(0),
                Style = fontRegular,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BorderColor = ApplyButtonColor,
                BorderWidth = 1,
                BackgroundColor = ApplyButtonColor,
                TextColor = Color.White
            };
            // Uses the same pattern as the tap command: the command comes from the view model
            // through the list view, and the row item is the parameter.
            applyButton.SetBinding(Button.CommandProperty,
                new Binding("BindingContext.applyforcompanyjobopeninglist", source: JobopeningListview));
            applyButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            applyLayout.Children.Add(applyButton);

            salaryRow.Children.Add(applyLayout);
            footerLayout.Children.Add(salaryRow);
            contentLayout.Children.Add(footerLayout);
            outerLayout.Children.Add(contentLayout);

            // The assembled tree becomes the cell's view; no height is set here, so row sizing
            // depends on the list's settings in the XAML.
            return new ViewCell { View = outerLayout };
        }

        /// <summary>
        /// Static because it uses only its arguments and the static colors; the caller passes the
        /// style in so the resource lookup runs once per cell instead of once per row.
        /// </summary>
        private static StackLayout CreateInfoRow(string icon, string textPath, Style fontRegular)
        {
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // The icon file name string is turned into an image source implicitly and shown at a
            // fixed 20 by 20 size.
            var image = new Image
            {
                Source = icon,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 20,
                WidthRequest = 20
            };
            row.Children.Add(image);

            var label = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                FontSize = 12,
                Style = fontRegular,
                TextColor = GreyTextColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            // The path is relative, so it reads from the item of the cell this row ends up in, for
            // example "address" or "experience".
            label.SetBinding(Label.TextProperty, textPath);
            row.Children.Add(label);

            return row;
        }
    }
}
