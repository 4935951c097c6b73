using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;


namespace Dual_Controller.Converter
{
    /// <summary>
    /// Like in Check Box Fonts class same here also size for all labes, textblock are managed consistetntly
    /// </summary>
    class TextBlockFontSizeConverter : IValueConverter
    {
        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">type of value</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exception("Not Implemented");
        }

        /// <summary>
        /// To get font size based on language
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">type of font size</param>
        /// <param name="culture">language</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String strConverterParameter = parameter as string;
            // The parameter must be a numeric string, or int.Parse throws.
            int iCtrlType = int.Parse(strConverterParameter);
            double nFontSize = 0.0;
            String strLangCon = culture.EnglishName;
            char[] charSeparators = new char[] { '(', ',', ')' };
            String[] strLangConSeparate = strLangCon.Split(charSeparators);
            switch (strLangConSeparate[0].Trim())
            {
                case "English":
                    nFontSize = 12;
                    break;
                case "German":
                    nFontSize = 12;
                    break;
                case "Spanish":
                    // Spanish, Italian, Portuguese and Russian shrink only control type 0. Every
                    // other case returns 12.
                    if (iCtrlType == 0)
                        nFontSize = 10;
                    else
                        nFontSize = 12;
                    break;
                case "French":
                    nFontSize = 12;
                    break;
                case "Italian":
                    if (iCtrlType == 0)
                        nFontSize = 10;
                    else
                        nFontSize = 12;
                    break;
                case "Japanese":
                    nFontSize = 12;
                    break;
                case "Korean":
                    nFontSize = 12;
                    break;
                case "Dutch":
                    nFontSize = 12;
                    break;
                case "Portuguese":
                    // A neutral "Portuguese" culture has no region element, so the length is checked first.
                    // Both branches give the same result.
                    if (strLangConSeparate.Length > 1 && strLangConSeparate[1].CompareTo("Brazil") == 0)
                    {
                        if (iCtrlType == 0)
                            nFontSize = 10;
                        else
                            nFontSize = 12;
                    }
                    else
                    {
                        if (iCtrlType == 0)
                            nFontSize = 10;
                        else
                            nFontSize = 12;
                    }
                    break;
                case "Russian":
                    // Russian type 0 gets the smallest size, 6.
                    if (iCtrlType == 0)
                        nFontSize = 6;
                    else
                        nFontSize = 12;
                    break;
                case "Chinese":
                    nFontSize = 12;
                    break;
                default:
                    nFontSize = 12;
                    break;
            }
            return (object)nFontSize;
        }
    }
}
