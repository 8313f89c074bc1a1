/*
 * Turns a bound value into an image for display. Null or blank values show a bundled placeholder
 * file, strings that decode as Base64 become an in-memory stream image, and any other string is
 * read as a URI. Conversion runs one way only.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Mivenia.Mobil;

public class Base64ToImageSourceConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
        {
            return ImageSource.FromFile("noimage.png"); // Return placeholder image
        }

        string base64String = value.ToString();

        // Check if it is Base64 or a URI
        if (IsBase64String(base64String))
        {
            byte[] imageBytes = System.Convert.FromBase64String(base64String);
            // The factory opens a new stream over the same decoded bytes each time it runs, so the
            // image can be loaded again.
            return ImageSource.FromStream(() => new MemoryStream(imageBytes));
        }
        else
        {
            return ImageSource.FromUri(new Uri(base64String));
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Checks by trying a full decode, so a valid Base64 string ends up decoded twice.
    /// </summary>
    private bool IsBase64String(string base64)
    {
        try
        {
            System.Convert.FromBase64String(base64);
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
    }
}
