// Stand-in for the Refractored.XamForms.PullToRefresh package (not served here): a layout around
// one view that runs RefreshCommand when the platform reports a pull (no pull happens here).
using System.Windows.Input;
using Xamarin.Forms;

namespace Refractored.XamForms.PullToRefresh
{
    public class PullToRefreshLayout : ContentView
    {
        public static readonly BindableProperty RefreshCommandProperty =
            BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(PullToRefreshLayout));
        public static readonly BindableProperty IsRefreshingProperty =
            BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(PullToRefreshLayout), false, BindingMode.TwoWay);
        public static readonly BindableProperty RefreshColorProperty =
            BindableProperty.Create(nameof(RefreshColor), typeof(Color), typeof(PullToRefreshLayout), Color.Default);

        public ICommand RefreshCommand { get => (ICommand)GetValue(RefreshCommandProperty); set => SetValue(RefreshCommandProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public Color RefreshColor { get => (Color)GetValue(RefreshColorProperty); set => SetValue(RefreshColorProperty, value); }
    }
}
