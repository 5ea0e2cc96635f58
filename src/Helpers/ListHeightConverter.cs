using System;
using System.Globalization;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>A list's height from its item count: the count times the row height given as the parameter.</summary>
    public class ListHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value ?? 0) * double.Parse(parameter?.ToString() ?? "40", CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
