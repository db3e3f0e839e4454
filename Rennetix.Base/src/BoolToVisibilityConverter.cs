/*
 * Turns a boolean binding value into a WPF visibility: true shows the element, while false or null
 * gives Hidden, which hides it but keeps its layout space.
 */
namespace Rennetix.Base
{
	using System;
	using System.Windows;
	using System.Windows.Data;
	using System.Globalization;
	
	public class BoolToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
			CultureInfo culture)
		{
			Visibility result = Visibility.Hidden;

			if (value != null)
			{
				// A value that is not a bool makes this cast throw.
				if ((bool)value == true)
				{
					result = Visibility.Visible;
				}
			}

			return result; 
		}

		public object ConvertBack(object value, Type TargetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
