/*
 * Chooses a font family string for labels from the binding culture and a numeric converter
 * parameter. Convert splits the culture's English name and switches on the language part.
 * Parameter 1 selects the first font resource path and any other value selects the second. The
 * Chinese case returns a named family and ignores the parameter, and the bound value is not used.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;


namespace Dual_Controller.Converter
{
    /// <summary>
    /// manage label fonts
    /// </summary>
    class LabelFontFamilyConverter : IValueConverter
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
            // Bindings with this converter must be one-way, because writing a value back always
            // throws here.
            throw new Exception("Not Implemented");
        }

        /// <summary>
        /// Convert values
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter">kind of font</param>
        /// <param name="culture">language to be set</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String strConverterParameter = parameter as string;
            // This throws if the parameter is null or not an integer string, so every binding must
            // supply one, such as "0" or "1".
            int iCtrlType = int.Parse(strConverterParameter);
            // Every case assigns a family, so this empty initial value is never returned.
            string strFontFamily = "";
            String strLangCon = culture.EnglishName;
            char[] charSeparators = new char[] { '(', ',', ')' };
            // For example, "Japanese (Japan)" splits into "Japanese ", "Japan" and "". Only the
            // first element, trimmed, is used, so the region never changes the result.
            String[] strLangConSeparate = strLangCon.Split(charSeparators);
            switch (strLangConSeparate[0].Trim())
            {
                // The English paths have no '#' before the file name, while all other path cases,
                // the default included, put '#' there. Both string forms are passed on as they
                // stand.
                case "English":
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
                // Unlike the size converters, the Portuguese case here does not look at the
                // region.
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
                    // The parameter is ignored for Chinese: parameters 0 and 1 both get the same
                    // family name.
                    strFontFamily = "SimSun";
                    break;
                // Any language that is not listed, e.g. "Swedish (Sweden)", gets the same '#'
                // paths as the named non-English cases.
                default:
                    if (1 == iCtrlType)
                        strFontFamily = "../Resources/Font/#LGSmHaSB.ttf";
                    else
                        strFontFamily = "../Resources/Font/#LGSmHaR.ttf";
                    break;
            }
            // The family is returned as a plain string, so the binding target receives text rather
            // than a FontFamily object.
            return (object)strFontFamily;
        }
    }
}
