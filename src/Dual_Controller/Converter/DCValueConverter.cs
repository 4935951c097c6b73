using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dual_Controller.Converter
{
    /// <summary>
    /// to make sliders consistent with theri values (converting values for Sliders)
    /// </summary>
    class DCValueConverter : IValueConverter
    {
        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">kind of value to be changed</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exception("Not Implemented");
        }

        /// <summary>
        /// To convert values from one kind to another
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">kind of value to be changed</param>
        /// <param name="culture"></param>
        /// <returns>converted value as text</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strConverterParameter = parameter as string;
            // The converter parameter must be a numeric string. A null or non-numeric parameter
            // makes int.Parse throw.
            int kind = int.Parse(strConverterParameter);
            string newStrVal = "";
            // for volume in main window
            if ((value != null) && (kind == 1))
            {
                // This cast assumes the bound value is a boxed double and throws for any other
                // type.
                double fltVal = (double)value;
                // This keeps the tens digit of value*100 and drops the units. For example, 0.537
                // becomes 537, then 53, and 53-3 gives 50, so the text is "50".
                fltVal = fltVal * 1000.0;
                int intVal = (int)fltVal;
                intVal = intVal / 10;
                int rem = intVal % 10;
                intVal = intVal - rem;
                newStrVal = intVal.ToString();
                return (object)newStrVal;
            }
            //for brightness and contrast 
            else if ((value != null) && (kind == 2)) // second parameter
            {
                double fltVal = (double)value;
                // The value is truncated toward zero, not rounded. For example, 42.9 shows as
                // "42".
                newStrVal = ((int)fltVal).ToString();

                return (object)newStrVal;
            }
            // A null value or any other parameter value produces empty text.
            return string.Empty;
        }
    }
}
