/*
 * Wires any named event of a visual element to an ICommand through reflection, so XAML can bind a
 * command to an event. The behaviour copies the element's BindingContext and follows its changes.
 * That way a Command binding on the behaviour resolves against the same view model as the element.
 * The handler and event found on attach are kept and used again to unhook on detach.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace NRIApp.Behaviors
{
    /// <summary>Runs Command when the element raises the event that EventName names.</summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        private VisualElement _element;
        private Delegate _handler;
        private EventInfo _event;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttachedTo(VisualElement element)
        {
            base.OnAttachedTo(element);
            _element = element;
            BindingContext = element.BindingContext;
            element.BindingContextChanged += OnElementBindingContextChanged;
            // EventName must be set before attaching and must name an event of the element's
            // runtime type whose delegate type is EventHandler. Otherwise no event is found, or
            // adding the handler fails.
            _event = element.GetType().GetRuntimeEvent(EventName);
            // The same delegate instance is stored so OnDetachingFrom removes exactly the handler
            // added here.
            _handler = new EventHandler(OnEvent);
            _event.AddEventHandler(element, _handler);
        }

        protected override void OnDetachingFrom(VisualElement element)
        {
            _event.RemoveEventHandler(element, _handler);
            element.BindingContextChanged -= OnElementBindingContextChanged;
            _element = null;
            base.OnDetachingFrom(element);
        }

        private void OnElementBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = _element.BindingContext;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            // The event args, not the sender, are passed to CanExecute and Execute.
            if (Command != null && Command.CanExecute(e))
                Command.Execute(e);
        }
    }
}
