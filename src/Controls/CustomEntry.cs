/*
 * Extends Entry with three bindable properties for XAML to set. Only NextView is acted on in this
 * class: completing the entry moves focus to it, which lets a form chain its fields. HideBorder
 * and ReturnKeyType are stored here.
 */
using Xamarin.Forms;

namespace NRIApp.Controls
{
    /// <summary>The keyboard's return key: Done closes it, Next moves to NextView.</summary>
    public enum ReturnKeyTypes
    {
        Default,
        Done,
        Next
    }

    /// <summary>An entry that can hide its border and hands the focus to NextView when completed.</summary>
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty HideBorderProperty =
            BindableProperty.Create(nameof(HideBorder), typeof(bool), typeof(CustomEntry), false);
        /// <summary>
        /// NextView is any View, so a chain of fields can end at a picker or a button as well as
        /// another entry.
        /// </summary>
        public static readonly BindableProperty NextViewProperty =
            BindableProperty.Create(nameof(NextView), typeof(View), typeof(CustomEntry));
        public static readonly BindableProperty ReturnKeyTypeProperty =
            BindableProperty.Create(nameof(ReturnKeyType), typeof(ReturnKeyTypes), typeof(CustomEntry), ReturnKeyTypes.Default);

        public CustomEntry()
        {
            // Completed fires when the user presses the return key. With no NextView set, nothing
            // further happens.
            Completed += (sender, e) => NextView?.Focus();
        }

        public bool HideBorder
        {
            get { return (bool)GetValue(HideBorderProperty); }
            set { SetValue(HideBorderProperty, value); }
        }

        public View NextView
        {
            get { return (View)GetValue(NextViewProperty); }
            set { SetValue(NextViewProperty, value); }
        }

        public ReturnKeyTypes ReturnKeyType
        {
            get { return (ReturnKeyTypes)GetValue(ReturnKeyTypeProperty); }
            set { SetValue(ReturnKeyTypeProperty, value); }
        }
    }
}
