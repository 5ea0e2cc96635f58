using Xamarin.Forms;

namespace NRIApp.DayCare.Features.Post.Views
{
public partial class Payment_dc : global::Xamarin.Forms.ContentPage
{

    private void __InitComponentRuntime ()
    {
        global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(Payment_dc));
        packagename = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "packagename");
        validitydays = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "validitydays");
        packamt = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "packamt");
        checkbximg = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "checkbximg");
        frmaecouponblk = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frmaecouponblk");
        entrycoupon = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Controls.CustomEntry>(this, "entrycoupon");
        Btncoupon = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "Btncoupon");
        discntamt = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "discntamt");
        totalamt = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "totalamt");
        lblcardnumber = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Controls.CustomEntry>(this, "lblcardnumber");
        lblname = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Controls.CustomEntry>(this, "lblname");
        lblexpdate = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblexpdate");
        lblexpyear = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblexpyear");
        lblcvv = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Controls.CustomEntry>(this, "lblcvv");
        lblemail = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Controls.CustomEntry>(this, "lblemail");
        lblph = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Controls.CustomEntry>(this, "lblph");
        lblcity = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Controls.CustomEntry>(this, "lblcity");
        listdata = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Helpers.HVScrollGridView>(this, "listdata");
        lbladdress = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Controls.CustomEntry>(this, "lbladdress");
        listlocaddress = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Helpers.HVScrollGridView>(this, "listlocaddress");
        contentlayout = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "contentlayout");
        ExpiryMonth = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Helpers.ListviewScrollbar>(this, "ExpiryMonth");
        ExpiryYear = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::NRIApp.Helpers.ListviewScrollbar>(this, "ExpiryYear");
    }

    private View LoadLocationTemplate()
    {
        var locationTap = new TapGestureRecognizer();
        locationTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.LocationCmd", source: listdata));
        locationTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

        object fontRegular;
        if (!Resources.TryGetValue("FontRegular", out fontRegular) && Application.Current != null)
            Application.Current.Resources.TryGetValue("FontRegular", out fontRegular);

        var cityLabel = new Label
        {
            FontSize = 14,
            Style = fontRegular as Style,
            TextColor = Color.FromHex("#212121"),
            Margin = new Thickness(0, 0, 0, 5)
        };
        cityLabel.SetBinding(Label.TextProperty, "citystatecode");

        var separator = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Color.FromHex("#E0E0E0"),
            VerticalOptions = LayoutOptions.StartAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };

        var itemLayout = new StackLayout
        {
            Padding = new Thickness(10, 5, 10, 5),
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        itemLayout.Children.Add(cityLabel);
        itemLayout.Children.Add(separator);

        var rowLayout = new StackLayout
        {
            BackgroundColor = Color.FromHex("#F8F8F8")
        };
        rowLayout.GestureRecognizers.Add(locationTap);
        rowLayout.Children.Add(itemLayout);

        return new ContentView { Content = rowLayout };
    }
}
}
