/*
 * Extends Picker with two bindable properties that XAML can set: a drop-down icon's image name and
 * HideBorder. This class stores them and does nothing else with them.
 */
using Xamarin.Forms;

namespace NRIApp.Controls
{
    /// <summary>A picker that can hide its border and shows a drop-down icon (Image).</summary>
    public class CustomPicker : Picker
    {
        /// <summary>
        /// Image is a string name with no default, so it is null until set.
        /// </summary>
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomPicker));
        public static readonly BindableProperty HideBorderProperty =
            BindableProperty.Create(nameof(HideBorder), typeof(bool), typeof(CustomPicker), false);

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public bool HideBorder
        {
            get { return (bool)GetValue(HideBorderProperty); }
            set { SetValue(HideBorderProperty, value); }
        }
    }
}
