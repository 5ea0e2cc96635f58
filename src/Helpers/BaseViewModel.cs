/*
 * Gives view models a PropertyChanged event and a SetProperty helper that stores a new value and
 * raises the event, named after the calling property, only when the value has changed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NRIApp.Helpers
{
    /// <summary>Property change notice for the view models.</summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // Returning false on an equal value lets callers such as ExpiryItem raise their
            // follow-on notices only after a real change.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(name);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
