using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>A page's own title bar; LeftContent (a back arrow, say) shows at its start.</summary>
    public class TitleView : ContentView
    {
        public static readonly BindableProperty LeftContentProperty =
            BindableProperty.Create(nameof(LeftContent), typeof(View), typeof(TitleView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((TitleView)bindable).Content = (View)newValue);

        public View LeftContent
        {
            get { return (View)GetValue(LeftContentProperty); }
            set { SetValue(LeftContentProperty, value); }
        }
    }
}
