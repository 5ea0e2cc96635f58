/*
 * Turns a ListView tap into a command call with the tapped row's item. It follows the list's
 * BindingContext so a Command bound in XAML resolves on the list's view model.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace NRIApp.Behaviors
{
    /// <summary>Runs Command with the tapped row's item.</summary>
    public class ListviewItemtap : Behavior<ListView>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ListviewItemtap));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttachedTo(ListView list)
        {
            base.OnAttachedTo(list);
            // Copies the list's context now and again on each change, since a behaviour does not
            // inherit its element's BindingContext.
            BindingContext = list.BindingContext;
            list.BindingContextChanged += OnListBindingContextChanged;
            list.ItemTapped += OnItemTapped;
        }

        protected override void OnDetachingFrom(ListView list)
        {
            list.BindingContextChanged -= OnListBindingContextChanged;
            list.ItemTapped -= OnItemTapped;
            base.OnDetachingFrom(list);
        }

        private void OnListBindingContextChanged(object sender, System.EventArgs e)
        {
            BindingContext = ((ListView)sender).BindingContext;
        }

        /// <summary>
        /// Selection is cleared first, so the tapped row does not stay selected.
        /// </summary>
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
            // The command gets e.Item, the row's bound data object, rather than the event args.
            if (Command != null && Command.CanExecute(e.Item))
                Command.Execute(e.Item);
        }
    }
}
