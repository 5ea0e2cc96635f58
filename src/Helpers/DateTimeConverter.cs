using System;
using System.Globalization;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>A date as text, in the format the parameter gives (a plain date without one).</summary>
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime date ? date.ToString(parameter as string ?? "dd MMM yyyy", culture) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DateTime.TryParse(value as string, culture, DateTimeStyles.None, out DateTime date) ? date : value;
        }
    }
}
