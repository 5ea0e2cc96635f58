using System.Windows.Input;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>Runs Command with CommandParameter when the view it is attached to is tapped.</summary>
    public class CareMasterListtapbehaviour : Behavior<View>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CareMasterListtapbehaviour));
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CareMasterListtapbehaviour));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        protected override void OnAttachedTo(View view)
        {
            base.OnAttachedTo(view);
            // A behaviour does not inherit the view's BindingContext: the parameter binds to the row's item.
            BindingContext = view.BindingContext;
            view.BindingContextChanged += (sender, e) => BindingContext = view.BindingContext;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) =>
            {
                if (Command != null && Command.CanExecute(CommandParameter))
                    Command.Execute(CommandParameter);
            };
            view.GestureRecognizers.Add(tap);
        }
    }
}
