/*
 * Picks a font family string for text blocks and labels from the binding culture's language and a
 * numeric converter parameter, using the same table as the label converter. The language is the
 * part of the culture's English name before the first '(', ',' or ')'. Parameter 1 chooses the
 * first resource path and any other integer chooses the second, while the Chinese case ignores the
 * parameter. Nothing in the bound value affects the result.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;


namespace Dual_Controller.Converter
{
    /// <summary>
    /// Manage the font famility of labels and textblocks
    /// </summary>
    class TextBlockFontFamilyConverter : IValueConverter
    {
        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">kind of value to be changed</param>
        /// <param name="culture">language</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Writing a value back through this converter always raises an exception, so only
            // source-to-target bindings can use it.
            throw new Exception("Not Implemented");
        }

        /// <summary>
        /// Set valies based on needs for font family
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">kind of value</param>
        /// <param name="culture">language</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String strConverterParameter = parameter as string;
            // A null or non-numeric parameter makes int.Parse throw. Values other than 1, such as
            // 0 or 5, all select the second path.
            int iCtrlType = int.Parse(strConverterParameter);
            // Each switch case assigns a value, so this empty default is never what Convert
            // returns.
            string strFontFamily = "";
            String strLangCon = culture.EnglishName;
            char[] charSeparators = new char[] { '(', ',', ')' };
            String[] strLangConSeparate = strLangCon.Split(charSeparators);
            // For "Russian (Russia)" the split gives "Russian ", "Russia" and "". Trimming element
            // 0 gives "Russian", which is compared case-sensitively against the labels below.
            switch (strLangConSeparate[0].Trim())
            {
                case "English":
                    // Only English uses paths without '#' before the file name. Every other
                    // non-Chinese case, and the default, use the '#' form.
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/LGSmHaR.ttf";
                    break;
                case "German":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                case "Spanish":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                case "French":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                case "Italian":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                case "Japanese":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                case "Korean":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                case "Dutch":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                // Portuguese is matched by language alone here, and the region in element 1 is
                // never read.
                case "Portuguese":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                case "Russian":
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
                case "Chinese":
                    // The Chinese case returns one family name for both parameter values.
                    strFontFamily = "SimSun";
                    break;
                // Languages without their own case, meaning any culture whose English name starts
                // with another word, use the '#' paths, as German does.
                default:
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
            }
            // The result is the string itself, handed to the binding as is.
            return (object)strFontFamily;
        }
    }
}
