using System;
using System.Text;
using System.Windows.Data;

namespace Rennetix.EnergyQualityApp.Converters
{
    /// <summary>
    /// A multi-binding converter that passes the first bound value through unchanged and ignores
    /// the others.
    /// </summary>
    public class DefaultMultiConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws IndexOutOfRangeException if no values are bound.
            return values[0];
        }

        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null means no values are written back to the bound sources.
            return null;
        }

        #endregion
    }
}
