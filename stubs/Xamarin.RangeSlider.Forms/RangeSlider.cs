// Stand-in for the Xamarin.RangeSlider.Forms package (not served here): a slider with two thumbs,
// a lower and an upper value between a minimum and a maximum.
namespace Xamarin.RangeSlider.Forms
{
    using Xamarin.Forms;

    public class RangeSlider : View
    {
        public static readonly BindableProperty MinimumValueProperty = BindableProperty.Create(nameof(MinimumValue), typeof(float), typeof(RangeSlider), 0f);
        public static readonly BindableProperty MaximumValueProperty = BindableProperty.Create(nameof(MaximumValue), typeof(float), typeof(RangeSlider), 1f);
        public static readonly BindableProperty LowerValueProperty = BindableProperty.Create(nameof(LowerValue), typeof(float), typeof(RangeSlider), 0f, BindingMode.TwoWay);
        public static readonly BindableProperty UpperValueProperty = BindableProperty.Create(nameof(UpperValue), typeof(float), typeof(RangeSlider), 1f, BindingMode.TwoWay);
        public static readonly BindableProperty ShowTextAboveThumbsProperty = BindableProperty.Create(nameof(ShowTextAboveThumbs), typeof(bool), typeof(RangeSlider), false);

        public float MinimumValue { get => (float)GetValue(MinimumValueProperty); set => SetValue(MinimumValueProperty, value); }
        public float MaximumValue { get => (float)GetValue(MaximumValueProperty); set => SetValue(MaximumValueProperty, value); }
        public float LowerValue { get => (float)GetValue(LowerValueProperty); set => SetValue(LowerValueProperty, value); }
        public float UpperValue { get => (float)GetValue(UpperValueProperty); set => SetValue(UpperValueProperty, value); }
        public bool ShowTextAboveThumbs { get => (bool)GetValue(ShowTextAboveThumbsProperty); set => SetValue(ShowTextAboveThumbsProperty, value); }
    }
}
