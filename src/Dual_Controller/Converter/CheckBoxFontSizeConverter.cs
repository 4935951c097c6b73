/*
 * Maps the binding culture and a numeric converter parameter to a check box font size for one-way
 * WPF bindings. Convert takes the language name from the start of the culture's English name and
 * switches on it, and the parameter picks the size within that language. Most languages, and the
 * default, give 18 for parameter 0 and 14 otherwise, while Portuguese and Russian have their own
 * tables. The bound value itself is never read.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;


namespace Dual_Controller.Converter
{
    /// <summary>
    /// To make size of check boxes same for all languages
    /// </summary>
    class CheckBoxFontSizeConverter : IValueConverter
    {
        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">size of font</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that pushes a value back to its source reaches this throw, so bindings
            // that use this converter have to stay one-way.
            throw new Exception("Not Implemented");
        }

        /// <summary>
        /// Manage convwersion of values based on needs
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">which kind of value</param>
        /// <param name="culture">in which language</param>
        /// <returns>based on parameter value is converted</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strConverterParameter = parameter as string;
            // The parameter must be an integer string: a missing (null) parameter or non-numeric
            // text makes int.Parse throw instead of returning a size.
            int iCtrlType = int.Parse(strConverterParameter);
            // This stays 0.0 only if no case assigns a size, and every case below assigns one, so
            // the result is never zero.
            double nFontSize = 0.0;
            //Language/Country Settings
            string strLangCon = culture.EnglishName;
            char[] charSeparators = new char[] { '(', ',', ')' };
            // An English name looks like "English (United States)", which splits into "English ",
            // "United States" and "". Element 0, trimmed, is the language and element 1 is the
            // region.
            String[] strLangConSeparate = strLangCon.Split(charSeparators);
            // Converter for diff lang 
            switch (strLangConSeparate[0].Trim())
            {
                // This is an exact, case-sensitive match on the trimmed language name. For
                // example, "German (Germany)" lands in the German case, and parameter 0 gives 18.
                case "English":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                case "German":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                case "Spanish":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                case "French":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                case "Italian":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                case "Japanese":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                case "Korean":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                case "Dutch":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                case "Portuguese":
                    // A neutral culture such as plain "Portuguese" has no element 1, so the length
                    // is checked first. Both branches set the same sizes.
                    if (strLangConSeparate.Length > 1 && strLangConSeparate[1].CompareTo("Brazil") == 0)
                    {
                        // Portuguese adds a third size: parameter 1 gives 11, 0 gives 18 and any
                        // other value gives 14, for Brazil and other regions alike.
                        if (iCtrlType == 1)
                            nFontSize = 11;
                        else
                            if (iCtrlType == 0)
                                nFontSize = 18;
                            else
                                nFontSize = 14;
                    }
                    else
                    {
                        if (iCtrlType == 1)
                            nFontSize = 11;
                        else
                            if (iCtrlType == 0)
                                nFontSize = 18;
                            else
                                nFontSize = 14;
                    }
                    break;
                // Russian uses a different mapping: parameter 1 gives 14, 0 gives 13 and any other
                // value gives 18.
                case "Russian":
                    if (iCtrlType == 1)
                        nFontSize = 14;
                    else
                        if (iCtrlType == 0)
                            nFontSize = 13;
                        else
                            nFontSize = 18;
                    break;
                case "Chinese":
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
                // Languages that are not listed, such as the invariant culture's "Invariant
                // Language", fall back to 18 for parameter 0 and 14 otherwise.
                default:
                    if (iCtrlType == 0)
                        nFontSize = 18;
                    else
                        nFontSize = 14;
                    break;
            }
            // The size is returned as a boxed double, the type a FontSize target takes.
            return (object)nFontSize;
        }
    }
}
