using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace NRIApp.Behaviors
{
    /// <summary>A behaviour that looks at an entry's text each time it changes.</summary>
    public abstract class EntryTextBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(entry);
        }

        // The entry applies a text set while its TextChanged runs only afterwards, each in turn;
        // so the first of its text behaviours runs them all on the text and sets it once.
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            var behaviors = entry.Behaviors.OfType<EntryTextBehavior>().ToList();
            if (behaviors[0] != this || entry.Text == null)
                return;
            var text = behaviors.Aggregate(entry.Text, (current, behavior) => behavior.Filter(entry, current));
            if (text != entry.Text)
                entry.Text = text;
        }

        /// <summary>The text as this behaviour lets it stand.</summary>
        protected abstract string Filter(Entry entry, string text);
    }

    /// <summary>Shows an entry's text in red while it is not an email address.</summary>
    public class EmailValidatorBehavior : EntryTextBehavior
    {
        public static bool IsValidEmail(string text)
        {
            return text != null && Regex.IsMatch(text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        protected override string Filter(Entry entry, string text)
        {
            entry.TextColor = text.Length == 0 || IsValidEmail(text) ? Color.Default : Color.Red;
            return text;
        }
    }

    /// <summary>Keeps only the digits of what is typed.</summary>
    public class NumericInputValidator : EntryTextBehavior
    {
        protected override string Filter(Entry entry, string text)
        {
            return new string(text.Where(char.IsDigit).ToArray());
        }
    }

    /// <summary>Cuts what is typed to MaxLength characters.</summary>
    public class MaxLengthValidator : EntryTextBehavior
    {
        public static readonly BindableProperty MaxLengthProperty =
            BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(MaxLengthValidator), 0);

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        protected override string Filter(Entry entry, string text)
        {
            return text.Length > MaxLength ? text.Substring(0, MaxLength) : text;
        }
    }
}
