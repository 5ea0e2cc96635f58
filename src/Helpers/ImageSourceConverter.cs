/*
 * Turns an image address or file name into an image source, or null when the value is empty or not
 * a string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>An image address or file name to an image; no address, no image.</summary>
    public class ImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var path = value as string;
            if (string.IsNullOrWhiteSpace(path))
                return null;
            // Only absolute addresses with an http or https scheme load from the web; a name such
            // as "cart.png" fails the absolute parse and loads as a file.
            return Uri.TryCreate(path, UriKind.Absolute, out Uri uri) && uri.Scheme.StartsWith("http")
                ? ImageSource.FromUri(uri)
                : ImageSource.FromFile(path);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
