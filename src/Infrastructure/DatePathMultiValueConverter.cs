using System;
using System.Globalization;
using System.Windows.Data;

namespace Oblevel.Wpf.PeriodControl.Infrastructure
{
    /// <summary>
    /// Converter value from <see cref="DateTime"/> to <see cref="string"/>.
    /// </summary>
    public class DatePathMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert date path, object according to name path, and date format to string.
        /// </summary>
        public object Convert(object[] values, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Returned as is when values are not exactly three, the path is not a string, the item
            // is null, or the property is missing or not a DateTime.
            string dateValue = string.Empty;
            if (values.Length == 3 &&
                values[0] is string datePath &&
                values[1] != null)
            {
                // Only a single public property name is found, so a dotted path matches nothing.
                var prop = values[1].GetType().GetProperty(datePath);
                if (prop != null)
                {
                    if (prop.GetValue(values[1]) is DateTime date)
                    {
                        // A non-string format becomes null, which formats like "G".
                        var dateFormat = values[2] as string;
                        dateValue = date.ToString(dateFormat);
                    }
                }
            }
            return dateValue;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes,
           object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
