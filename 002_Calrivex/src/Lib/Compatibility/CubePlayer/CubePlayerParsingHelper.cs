/*
 * Converts attribute text in a delimited configuration format into colors, fonts, alignments, enum
 * values, a style DataTable and condition descriptors. GetData splits a property string into a
 * dictionary and passes BORDER and FONT values to StandardizeBorder and StandardizeFont. Their
 * outputs are in the forms that ParseFont, SetGraphicsUnit and SetFontStyle read: a
 * culture-adjusted size, a unit name such as Point, and a comma-separated style list. The color,
 * alignment and enum parsers build on shared helpers such as IsBase10Integer, SetEnum and the two
 * alignment translators. Many methods swallow parse errors and return a default value, while
 * several others let a null argument throw to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Calrivex.Meta.Document;
using Calrivex.Meta.Presentation;

namespace Calrivex.Lib.Compatibility.CubePlayer
{
    /// <summary>
    /// The class has no fields, so no call depends on an earlier one. Results depend only on the
    /// arguments and, where numbers are parsed or ReplaceFirstDot runs, on the current culture.
    /// </summary>
    public static class CubePlayerParsingHelper
    {
        #region Methods
        
        /// <summary>
        /// Splits "key:value;key:value" style text into a dictionary. BORDER and FONT entries are
        /// expanded into several standardized keys, and TEXTALIGN values are rewritten by
        /// ReplaceAlign. The first occurrence of a key wins and later duplicates are ignored. Empty
        /// or whitespace input returns an empty dictionary. Input lacking the value separator is
        /// passed to RENDARA.DispatchException, and whatever entries were collected so far are
        /// returned.
        /// </summary>
        public static Dictionary<string, string> GetData(string value, string propertySeparator, string valueSeparator)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();

            // Null, empty and whitespace-only input return the empty dictionary without reaching
            // the dispatch in the catch.
            if (string.IsNullOrWhiteSpace(value))
                return properties;

            try
            {
                // Input without any value separator goes to the throw below, so the caller gets an
                // empty dictionary after the exception is dispatched.
                if (value.Contains(valueSeparator) && value != null && value.Length > 0)                
                {
                    List<string> listProperties = new List<string>();

                    int i = 0;
                    // Cuts the text into trimmed entries at each propertySeparator. Example with
                    // "a:1; b:2": the separator is found at 3, so "a:1" is added and i becomes 4.
                    // No separator follows, so the rest gives "b:2" and the loop stops.
                    while (i < value.Length)
                    {
                        if (value.IndexOf(propertySeparator, i) > 0)
                            listProperties.Add(value.Substring(i, value.IndexOf(propertySeparator, i) - i).Trim());
                        else
                            listProperties.Add(value.Substring(i, value.Length - i).Trim());

                        // Stepping one past the found index assumes a one-character
                        // propertySeparator. With no separator left, IndexOf returns -1, i becomes
                        // 0 and the break ends the loop. A trailing separator instead leaves i
                        // equal to Length, which ends the while, so no empty entry is produced.
                        i = value.IndexOf(propertySeparator, i) + 1;
                        if (i <= 0) break;
                    }

                    foreach (string keyValue in listProperties)
                    {
                        // The key is everything before the first valueSeparator and the value is
                        // everything after it, so "Url:a:b" gives key Url and value a:b. An entry
                        // without a valueSeparator makes Substring throw, and the catch returns
                        // only the keys added before it.
                        string key = keyValue.Substring(0, keyValue.IndexOf(valueSeparator)).Trim();
                        string val = keyValue.Substring(keyValue.IndexOf(valueSeparator) + 1).Trim();
                        // Duplicate detection is case-sensitive, so Color and color are both
                        // stored, while the BORDER, FONT and TEXTALIGN tests below ignore case.
                        if (!properties.ContainsKey(key))
                        {
                            if (key.ToUpper() == "BORDER")
                            {
                                // Only the expanded keys are added, never "BORDER" itself. A
                                // second BORDER entry therefore passes the ContainsKey check, and
                                // expanded keys that are already present are kept.
                                foreach (KeyValuePair<string, string> nkeyValue in StandardizeBorder(val))
                                    if (!properties.ContainsKey(nkeyValue.Key))
                                        properties.Add(nkeyValue.Key, nkeyValue.Value);
                            }
                            else if (key.ToUpper() == "FONT")
                            {
                                // Font keys are added without a presence check. If FontFamily,
                                // FontStyle, FontSize or GraphicsUnit is already present, Add
                                // throws and parsing stops with the entries gathered so far. A
                                // FONT value that StandardizeFont cannot split adds nothing.
                                foreach (KeyValuePair<string, string> nkeyValue in StandardizeFont(val))
                                    properties.Add(nkeyValue.Key, nkeyValue.Value);
                            }
                            else if (key.ToUpper() == "TEXTALIGN")
                                properties.Add(key, ReplaceAlign(val));
                            else
                                properties.Add(key, val);
                        }
                    }
                }
                else
                {
                    throw new Exception("Error queued while parsing Cube Player CData section.");
                }
            }
            catch (Exception e)
            {
                // The dictionary is not cleared here, so an exception partway through still
                // returns every entry added before it.
                RENDARA.DispatchException(e, true);
            }
            return properties;
        }

        public static Dictionary<string, string> GetData(string value)
        {
            return GetData(value, ";", ":");
        }

        public static bool ParseBool(string value)
        {
            // Matching ignores case. Null, empty and any unrecognized text all give false, so only
            // TRUE, 1, DA and YES yield true.
            if (string.IsNullOrEmpty(value)) return false;
            switch (value.ToUpper())
            {
                case "TRUE":
                case "1":
                case "DA":
                case "YES":
                    return true;
                case "FALSE":
                case "0":
                case "NE":
                case "NO":
                    return false;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Parses string to System Color
        /// </summary>
        /// <param name="value">Delimited list of color components (R, G and B) or a named color</param>
        /// <returns>System Color constructed from the component or a named color</returns>
        public static Color ParseColor(string value)
        {
            // The default Color has all four channels at zero. Every successful branch uses
            // FromRgb, which sets alpha to 255. An alpha of zero in the result therefore marks a
            // parse that failed inside the empty catch, including a null value.
            Color retVal = new Color();

            try
            {
                // Expects exactly three comma-separated integers. Example "255, 128, 0": the
                // commas are at 3 and 8, giving 255, 128 and 0. With a single comma the second
                // IndexOf returns -1, the green Substring length goes negative, and the catch
                // leaves the default color.
                if (value.Contains(','))
                {
                    int red, green;
                    int blue = 0;
                    int intDivider = value.IndexOf(',');
                    int intDecDivider = value.IndexOf(",", intDivider + 1);
                    red = Convert.ToInt32(value.Substring(0, intDivider).Trim());
                    green = Convert.ToInt32(value.Substring(intDivider + 1, intDecDivider - intDivider - 1).Trim());
                    blue = Convert.ToInt32(value.Substring(intDecDivider + 1, value.Length - intDecDivider - 1).Trim());
                    retVal = Color.FromRgb((byte)red, (byte)green, (byte)blue);
                }
                else if (IsBase10Integer(value))
                {
                    // The integer is read low byte first: the lowest byte becomes red, the next
                    // green and the third blue, and the top byte is not read. Example: 255 gives
                    // pure red and 65280 gives pure green. A negative number passes
                    // IsBase10Integer but fails UInt32.Parse, so the default color is returned.
                    UInt32 rgbVal = UInt32.Parse(value) + 4278190080;
                    byte[] encodedColor = BitConverter.GetBytes(rgbVal);
                    // GetBytes follows machine byte order. Reversing on big-endian machines puts
                    // the lowest byte at index zero, so the indices above mean the same on every
                    // machine.
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(encodedColor);
                    retVal = Color.FromRgb(encodedColor[0], encodedColor[1], encodedColor[2]);
                }
                else
                {
                    // Any other text is looked up as a known color name. The named color's own
                    // alpha is dropped because FromRgb always sets 255.
                    System.Drawing.Color c = System.Drawing.Color.FromName(value);
                    retVal = Color.FromRgb(c.R, c.G, c.B);                
                }
            }
            catch (Exception)
            {   
            }

            return retVal;
        }

        public static SimpleColor ParseToSimpleColor(string value)
        {
            // Copies all four channels, so the zero alpha of a failed ParseColor carries into the
            // SimpleColor.
            Color retColor = ParseColor(value);
            SimpleColor simpleColor = new SimpleColor()
            {
                A = retColor.A,
                R = retColor.R,
                G = retColor.G,
                B = retColor.B
            };

            return simpleColor;
        }

        public static Color ParseARGBColor(string value)
        {
            Color retVal = new Color();

            try
            {
                // Expects four comma-separated integers. FromArgb takes alpha first and receives
                // the values in written order, so the first number becomes alpha, then red, green
                // and blue: "1, 2, 3, 4" gives A=1, R=2, G=3, B=4. Fewer than three commas make
                // Substring throw, and transparent black is returned.
                if (value.Contains(','))
                {
                    int red, green, blue;
                    int alpha = 0;
                    int intDivider = value.IndexOf(',');
                    int intDec1Divider = value.IndexOf(",", intDivider + 1);
                    int intDec2Divider = value.IndexOf(",", intDec1Divider + 1);
                    red = Convert.ToInt32(value.Substring(0, intDivider).Trim());
                    green = Convert.ToInt32(value.Substring(intDivider + 1, intDec1Divider - intDivider - 1).Trim());
                    blue = Convert.ToInt32(value.Substring(intDec1Divider + 1, intDec2Divider - intDec1Divider - 1).Trim());
                    alpha = Convert.ToInt32(value.Substring(intDec2Divider + 1, value.Length - intDec2Divider - 1).Trim());
                    retVal = Color.FromArgb((byte)red, (byte)green, (byte)blue, (byte)alpha);
                }
                else if(IsBase10Integer(value))
                {
                    // Every byte is used here, lowest first, as alpha, red, green and blue, so 255
                    // gives A=255 with the rest at zero. Int32.Parse accepts negative numbers, and
                    // -1 gives all four channels at 255.
                    int rgbaVal = Int32.Parse(value);
                    byte[] encodedColor = BitConverter.GetBytes(rgbaVal);
                    if (!BitConverter.IsLittleEndian)
                        Array.Reverse(encodedColor);
                    retVal = Color.FromArgb(encodedColor[0], encodedColor[1], encodedColor[2], encodedColor[3]);
                }
                else
                {
                    // Unlike ParseColor, the named color keeps its own alpha, and an unrecognized
                    // name yields all channels at zero.
                    System.Drawing.Color c = System.Drawing.Color.FromName(value);
                    retVal = Color.FromArgb(c.A, c.R, c.G, c.B);
                }
            }
            catch (Exception)
            {
            }

            return retVal;
        }

        public static SimpleColor ParseARGBColorEx(string value)
        {
            // Copies the result unchanged, so a failed parse gives a SimpleColor with all channels
            // at zero.
            Color retColor = ParseARGBColor(value);
            SimpleColor simpleColor = new SimpleColor()
            {
                A = retColor.A,
                R = retColor.R,
                G = retColor.G,
                B = retColor.B

            };

            return simpleColor;
        }

        /// <summary>
        /// Translates System.Drawing.Color to System.Windows.Media.Color
        /// </summary>
        /// <param name="c">System.Drawing.Color</param>
        /// <returns>System.Windows.Media.Color</returns>
        public static Color TranslateColor(System.Drawing.Color c)
        {
            return Color.FromArgb(c.A, c.R, c.G, c.B);
            
        }

        public static SimpleColor TranslateColorEx(System.Drawing.Color c)
        {
            return new SimpleColor()
            {
                A = c.A,
                R = c.R,
                G = c.G,
                B = c.B
            };

        }

        /// <summary>
        /// fontSize must be a valid number twice over. The float TryParse leaves the size at 0 on
        /// failure, which System.Drawing.Font rejects, and the later double.Parse throws on it as
        /// well. Both parses use the current culture, which matters because StandardizeFont turns
        /// the first dot into the current culture's decimal separator.
        /// </summary>
        public static SimpleFont ParseFont(string fontFamily, string fontSize, string fontStyle, string graphicsUnit)
        {
            float intFontSize = 0;
            float.TryParse(fontSize, out intFontSize);

            // System.Drawing takes the size, style and unit, so SizeInPoints converts the
            // requested unit into points. An unrecognized unit string falls back to World inside
            // SetGraphicsUnit.
            System.Drawing.Font font = new System.Drawing.Font(fontFamily, intFontSize, SetFontStyle(fontStyle), SetGraphicsUnit(graphicsUnit));

            FontStyle eFontStyle = new FontStyle();
            FontWeight eFontWeight = new FontWeight();
            double size;              
            // The "World" test is case-sensitive, unlike SetGraphicsUnit. For that unit FontSize
            // is SizeInPoints times 4/3, so 12 points give 16. For every other unit FontSize stays
            // in points.
            if(graphicsUnit == "World")
                size = font.SizeInPoints * 4f / 3f;
            else
                size = (double)font.SizeInPoints;
            
            //convert font style to WPF
            eFontStyle = GetFontStyle(font.Style);

            //convert font weight to WPF
            eFontWeight = GetFontWeigth(font.Style);

            FontFamily containerFont = new FontFamily(fontFamily);

            FontStretch fontStretch = new FontStretch();
            SimpleFont simpleFont = new SimpleFont()
            {
                FontFamily = containerFont.ToString(),
                FontSize = size,
                FontStretch = fontStretch.ToString(),
                FontWeight = eFontWeight.ToString(),
                FontStyle = eFontStyle.ToString()

            };

            // FontSizeInPixels comes from the raw fontSize text, not from the System.Drawing font.
            // For "Point" (exact case) "9" gives 12. For any other unit the number is copied as
            // is, so "9" in World stays 9.
            if(graphicsUnit == "Point")
                simpleFont.FontSizeInPixels = (double.Parse(fontSize) * 4) / 3;
            else
                simpleFont.FontSizeInPixels = double.Parse(fontSize);

            return simpleFont;
        }

        private static FontWeight GetFontWeigth(System.Drawing.FontStyle fontStyle)
        {
            // Only the Bold flag changes the result. Italic is read by GetFontStyle, and Underline
            // and Strikeout reach neither WPF value.
            if ((fontStyle & System.Drawing.FontStyle.Bold) != 0)
                return FontWeights.Bold;

            if ((fontStyle & System.Drawing.FontStyle.Regular) != 0)
                return FontWeights.Normal;

            return FontWeights.Normal;
        }

        private static FontStyle GetFontStyle(System.Drawing.FontStyle fontStyle)
        {
            // Only the Italic flag yields Italic; every other combination, including Bold alone,
            // maps to Normal.
            if ((fontStyle & System.Drawing.FontStyle.Italic) != 0)
                return FontStyles.Italic;

            if ((fontStyle & System.Drawing.FontStyle.Regular) != 0)
                return FontStyles.Normal;

            return FontStyles.Normal;
        }

        /// <summary>
        /// Entries are separated by commas, and the last style needs no trailing comma. Example:
        /// "Bold, Italic" gives Bold and Italic. A null value is
        /// swallowed by the catch and Regular is returned.
        /// </summary>
        public static System.Drawing.FontStyle SetFontStyle(string value)
        {
            List<string> listFontStyle = new List<string>();
            System.Drawing.FontStyle retVal = System.Drawing.FontStyle.Regular;

            try
            {
                int i = 0;
                // The loop runs while i <= Length so that text after a trailing comma is still
                // visited. Example "Bold,": Bold is added and i becomes 5. Then the empty
                // remainder is added, and the -1 from IndexOf ends the loop. The empty entry
                // matches no case below.
                while (i <= value.Length)
                {
                    if (value.IndexOf(',', i) > 0)
                        listFontStyle.Add(value.Substring(i, value.IndexOf(',', i) - i).Trim());
                    else
                        listFontStyle.Add(value.Substring(i).Trim());

                    i = value.IndexOf(',', i) + 1;
                    if (i <= 0) break;
                }

                foreach (string fontStyle in listFontStyle)
                {
                    // Unknown names are ignored. Regular is the zero flag, so ORing it never
                    // clears Bold or Italic set by another entry.
                    switch (fontStyle.ToUpper())
                    {
                        case "REGULAR":
                            retVal |= System.Drawing.FontStyle.Regular;
                            break;
                        case "BOLD":
                            retVal |= System.Drawing.FontStyle.Bold;
                            break;
                        case "ITALIC":
                            retVal |= System.Drawing.FontStyle.Italic;
                            break;
                        case "UNDERLINE":
                            retVal |= System.Drawing.FontStyle.Underline;
                            break;
                        case "STRIKEOUT":
                            retVal |= System.Drawing.FontStyle.Strikeout;
                            break;
                    }
                }
            }
            catch (Exception)
            {

            }

            return retVal;
        }

        public static System.Drawing.GraphicsUnit SetGraphicsUnit(string value)
        {
            System.Drawing.GraphicsUnit retVal = System.Drawing.GraphicsUnit.World;

            // Matching ignores case, and unknown text leaves World. There is no catch, so a null
            // value makes ToUpper throw to the caller. The abbreviation pt is not matched here;
            // StandardizeFont turns it into Point beforehand.
            switch (value.ToUpper())
            {
                case "WORLD":
                    retVal = System.Drawing.GraphicsUnit.World;
                    break;
                case "DISPLAY":
                    retVal = System.Drawing.GraphicsUnit.Display;
                    break;
                case "PIXEL":
                    retVal = System.Drawing.GraphicsUnit.Pixel;
                    break;
                case "POINT":
                    retVal = System.Drawing.GraphicsUnit.Point;
                    break;
                case "INCH":
                    retVal = System.Drawing.GraphicsUnit.Inch;
                    break;
                case "DOCUMENT":
                    retVal = System.Drawing.GraphicsUnit.Document;
                    break;
                case "MILLIMETER":
                    retVal = System.Drawing.GraphicsUnit.Millimeter;
                    break;
            }

            return retVal;
        }

        public static T SetEnum<T>(string value)
        {
            // Null returns default(T) before the enum check, so a non-enum T with null input does
            // not throw.
            if (value == null)
                return default(T);

            if (!typeof(T).IsEnum)
                throw new Exception("SetEnum: value is not enum");

            Int32 intOut;
            // A numeric string is boxed as int and unboxed as T, which succeeds only when T's
            // underlying type is int. The number is not checked against T's defined members. A
            // name must match a member exactly, including case, and anything else returns
            // default(T). For ContentAlignment, "32" and "MiddleCenter" give the same value.
            if (Int32.TryParse(value, out intOut))
                return (T)(object)intOut;
            else if (Enum.IsDefined(typeof(T), value))
                return (T)Enum.Parse(typeof(T), value);
            else
                return default(T);
        }
        
        public static DataTable ParseExtendedConfigurationColors(string value, string name)
        {
            // Rows are filled by column index below, so this column order fixes the field order in
            // each source row.
            DataTable dtblStyle = new DataTable(name);
            dtblStyle.Columns.Add("Hierarchy", typeof(string));
            dtblStyle.Columns.Add("Member", typeof(string));
            dtblStyle.Columns.Add("Caption", typeof(string));
            dtblStyle.Columns.Add("Fore color", typeof(int));
            dtblStyle.Columns.Add("Back color", typeof(int));
            dtblStyle.Columns.Add("Font", typeof(string));
            dtblStyle.Columns.Add("Condition function", typeof(string));
            dtblStyle.Columns.Add("Condition value", typeof(string));

            try
            {
                // Rows are separated by four pipes and fields by two. A null value throws here,
                // and the catch returns the table with its columns but no rows.
                string[] splitTable = value.Split(new string[] { "||||" }, StringSplitOptions.RemoveEmptyEntries);
                string[] splitRow;

                foreach (string table in splitTable)
                {
                    // RemoveEmptyEntries drops empty fields, so an empty field shifts every later
                    // field one column left. At least six fields are required, and fields past the
                    // eighth are ignored. Too few fields, or a non-numeric color field, throws.
                    // The catch then ends the loop, so earlier rows are kept and later rows are
                    // lost.
                    splitRow = table.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                    DataRow row = dtblStyle.NewRow();
                    row[0] = splitRow[0];
                    row[1] = splitRow[1];
                    row[2] = splitRow[2];
                    row[3] = Convert.ToInt32(splitRow[3]);
                    row[4] = Convert.ToInt32(splitRow[4]);
                    row[5] = splitRow[5];
                    if (splitRow.Length > 6)
                        row[6] = splitRow[6];
                    if (splitRow.Length > 7)
                        row[7] = splitRow[7];

                    dtblStyle.Rows.Add(row);
                }
            }
            catch { }

            return dtblStyle;
        }

        public static KeyValuePair<string, string> ParseCellSizeKey(string cellSizeKey)
        {
            KeyValuePair<string, string> retVal = new KeyValuePair<string, string>();

            try
            {
                // The key must split into exactly three parts at underscores. The text before the
                // second underscore must be exactly colum_width or row_height. Anything else
                // throws into the empty catch, which returns the default pair with a null key and
                // value.
                if (cellSizeKey.Split(new Char[] { '_' }).Count() != 3)
                    throw new Exception("Error queued while parsing Cube Player ExtendedConfiguration CellSize section.");

                int intDivider = cellSizeKey.IndexOf('_');
                int intDivecDivider = cellSizeKey.IndexOf('_',intDivider +1);
                string type = cellSizeKey.Substring(0, intDivecDivider).Trim();
                if (type.CompareTo("colum_width") != 0 && type.CompareTo("row_height") != 0)
                    throw new Exception("Error queued while parsing Cube Player ExtendedConfiguration CellSize section.");
                string val = cellSizeKey.Substring(intDivecDivider + 1, cellSizeKey.Length - intDivecDivider - 1).Trim();

                // Key and value are swapped relative to the input: "row_height_5" yields key 5 and
                // value row_height.
                retVal = new KeyValuePair<string, string>(val, type);
            }
            catch { }

            return retVal;
        }

        public static ContentAlignmentEx ParseContentAlignmentEx(string value)
        {
            // SetEnum turns null or unknown text into 0, which both translators map to Center, so
            // bad input gives centered alignment in both directions.
            System.Drawing.ContentAlignment enum_value = SetEnum<System.Drawing.ContentAlignment>(value);
            ContentAlignmentEx simpleContenAlign = new ContentAlignmentEx()
            {
                Horizontal = TranslateHorizontalAlignment(enum_value),
                Vertical = TranslateVerticalAlignment(enum_value)
            };

            return simpleContenAlign;
        }

        public static DirectionOptionEnum ParseDirectionOption(string value)
        {
            // Matching is exact and case-sensitive. Unrecognized text falls through to None, and
            // so does null, which matches no case. A result of None therefore does not show
            // whether the input named it.
            switch (value)
            {
                case "CPOption_None": return DirectionOptionEnum.None;
                case "CPOption_Children": return DirectionOptionEnum.Children;
                case "CPOption_Descendants": return DirectionOptionEnum.Descendants;
                case "CPOption_Filter": return DirectionOptionEnum.Filter;
                case "CPOption_PrevMember": return DirectionOptionEnum.PreviousMember;
                case "CPOption_NextMember": return DirectionOptionEnum.NextMember;
                case "CPOption_LastPeriods": return DirectionOptionEnum.LastPeriods;
                case "CPOption_FirstChild": return DirectionOptionEnum.FirstChild;
                case "CPOption_FirstSibling": return DirectionOptionEnum.FirstSibling;
                case "CPOption_LastChild": return DirectionOptionEnum.LastChild;
                case "CPOption_LastSibling": return DirectionOptionEnum.LastSibling;
                case "CPOption_InnerFunction": return DirectionOptionEnum.InnerFunction;
                case "CPOption_Aggregate": return DirectionOptionEnum.Aggregate;
                case "CPOption_PreviousYMD": return DirectionOptionEnum.PreviousYMD;
                case "CPOption_ServerMember": return DirectionOptionEnum.ServerMember;
                case "CPOption_Tuple": return DirectionOptionEnum.Tuple;
                case "CPOption_Union": return DirectionOptionEnum.Union;
                case "CPOption_Set": return DirectionOptionEnum.Set;
                case "CPOption_MathMinus": return DirectionOptionEnum.MathSubtract;
                case "CPOption_MathPlus": return DirectionOptionEnum.MathAdd;
                case "CPOption_MathPodijeli": return DirectionOptionEnum.MathDivide;
                case "CPOption_MathPuta": return DirectionOptionEnum.MathMultiply;
                case "CPOption_Level": return DirectionOptionEnum.Level;
                case "CPOption_CPLevel": return DirectionOptionEnum.CPLevel;
                case "CPOption_TimeMember": return DirectionOptionEnum.TimeMember;
                case "CPOption_RangeMember": return DirectionOptionEnum.RangeMember;
                case "CPOption_CPSet": return DirectionOptionEnum.CPSet;
                case "CPOption_CPTimeMember": return DirectionOptionEnum.CPTimeMember;
                case "CPOption_CPRangeMember": return DirectionOptionEnum.CPRangeMember;
                case "CPOption_Aggregate_New": return DirectionOptionEnum.AggregateNew;
                case "CPOption_Parallel_Member": return DirectionOptionEnum.ParallelMember;
            }
            return DirectionOptionEnum.None;
        }

        public static VerticalAlignment TranslateVerticalAlignment(System.Drawing.ContentAlignment contentAlignment)
        {
            // ContentAlignment uses 1, 2 and 4 for the top row, 16, 32 and 64 for the middle and
            // 256, 512 and 1024 for the bottom, so these ranges pick the row. Zero and values
            // outside 1 to 1024 give Center. Example: BottomCenter, 512, gives Bottom.
            int intContentAligment = (int)contentAlignment;
            if (intContentAligment > 0 && intContentAligment < 16)
                return VerticalAlignment.Top;
            if (intContentAligment >= 16 && intContentAligment < 256)
                return VerticalAlignment.Center;
            if (intContentAligment >= 256 && intContentAligment <= 1024)
                return VerticalAlignment.Bottom;
            return VerticalAlignment.Center;
        }

        public static HorizontalAlignment TranslateHorizontalAlignment(System.Drawing.ContentAlignment contentAlignment)
        {
            int intContentAligment = (int)contentAlignment;
            // Dividing by 16 while the value is divisible brings a middle or bottom value down to
            // the top row's 1, 2 or 4. Example: 512 becomes 32 and then 2, giving Center, and 64
            // becomes 4, giving Right. Zero skips the loop, and combined flags such as 3 match no
            // case, so both give Center.
            while(intContentAligment % 16 == 0 && intContentAligment != 0)
                intContentAligment = (int)Math.Floor((double)(intContentAligment / 16));

            switch (intContentAligment)
            {
                case 1: return HorizontalAlignment.Left;
                case 2: return HorizontalAlignment.Center;
                case 4: return HorizontalAlignment.Right;
            }
            return HorizontalAlignment.Center;
        }

        public static MiniGraphTypeEnum ParseMiniGraphTypeEnum(string value)
        {
            // Matching ignores case. Unknown text gives Bar, and null makes ToUpper throw to the
            // caller.
            switch (value.ToUpper())
            {
                case "BAR": return MiniGraphTypeEnum.Bar;
                case "PIN": return MiniGraphTypeEnum.Pin;
                case "LINE": return MiniGraphTypeEnum.Line;
            }
            return MiniGraphTypeEnum.Bar;
        }

        public static Tuple<string, string> ParseRangeRelations(string value)
        {
            Tuple<string, string> retVal = null;

            try
            {
                // Only the text after the last double-pipe separator is examined, split at single
                // spaces. Example "a||0 <= X < 10": the tokens are 0, <=, X, <, 10, so the result
                // is (>=, <). The operator left of X is flipped to read as a relation on X, and
                // the one to its right is taken as is.
                string conditionsValue = value.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
                List<string> splitRelations = conditionsValue.Split(new char[] { ' ' }).ToList();
                int middleValue = -1;
                
                // Searching from the end finds the last standalone X token. An X inside a longer
                // token is not matched.
                for (int i = splitRelations.Count - 1; i >= 0; i--)
                {
                    if (splitRelations[i] == "X")
                    {
                        middleValue = i;
                        break;
                    }
                }

                // With no X the result stays null. An X in the first or last position puts the
                // neighbour index outside the list, and the catch also returns null. So does a
                // null value or one made only of separators.
                if(middleValue != -1)
                    retVal = Tuple.Create(ReplaceLowerRelation(splitRelations[middleValue - 1]), splitRelations[middleValue + 1]);
            }
            catch { }

            return retVal;
        }

        public static ConditionFunctionEnum ParseConditionFunction(string value, string rowOrColumn)
        {
            // Only the first space-separated token counts, so "4 abc" gives Contains. Unlisted
            // codes give Default, and a null value throws to the caller.
            switch (value.Split(new Char[] { ' ' }).FirstOrDefault().Trim())
            {
                case "2": return ConditionFunctionEnum.StartsWith;
                case "3": return ConditionFunctionEnum.EndsWith;
                case "4": return ConditionFunctionEnum.Contains;
                case "5": return ConditionFunctionEnum.LevelUniqueName;
                case "6":
                case "8": 
                    // Codes 6 and 8 depend on the axis, compared ignoring case. Any other axis
                    // text gives Default, and a null rowOrColumn throws.
                    if(rowOrColumn.ToLower() == "row")
                        return ConditionFunctionEnum.StripesDataRow;
                    else if(rowOrColumn.ToLower() == "column")
                        return ConditionFunctionEnum.StripesDataColumn;
                    else
                        return ConditionFunctionEnum.Default;
                case "7": return ConditionFunctionEnum.StripesHierarchy;
                default: return ConditionFunctionEnum.Default;
            }
        }

        /// <summary>
        /// Splits font value into two parts. Font family (ex. Font Times New Roman) into dictionary as FontFamily and Font size, style and graphics units (ex. 8.25, Bold, pt) as FontStyle
        /// </summary>
        /// <param name="value">Value queued in font xml attribute</param>
        /// <returns>Dictionary with font values</returns>
        private static Dictionary<string, string> StandardizeFont(string value)
        {
            Dictionary<string, string> retVal = new Dictionary<string, string>();

            try
            {
                // Expects a family, a size with unit and an optional style, separated by commas.
                // Example "Serif, 8.25pt, style=Bold": the family is Serif, the middle part is
                // 8.25pt and the style is Bold. Without any comma the first Substring gets a
                // negative length, and the catch returns an empty dictionary.
                int intDivider = value.IndexOf(',');
                int intDecDivider = value.IndexOf(',', intDivider + 1);

                string fontFamily = value.Substring(0, intDivider).Trim();
                string fontSize;
                string fontStyleGraphics;

                if (intDecDivider > 0)
                {
                    string containerFontStyleGraphics = value.Substring(intDecDivider + 1, value.Length - intDecDivider - 1).Trim();
                    // The style is the text after the first equals sign of the last part; without
                    // an equals sign the whole part is taken. Only the first two commas split the
                    // value, so "style=Bold, Italic" keeps both names together for SetFontStyle.
                    fontSize = containerFontStyleGraphics.Substring(containerFontStyleGraphics.IndexOf('=') + 1, containerFontStyleGraphics.Length - containerFontStyleGraphics.IndexOf('=') - 1).Trim();
                    fontStyleGraphics = value.Substring(intDivider + 1, intDecDivider - intDivider - 1).Trim();
                }
                else
                {
                    // With no style part the style text defaults to Regular, and the rest of the
                    // value is the size with its unit.
                    fontSize = "Regular";
                    fontStyleGraphics = value.Substring(intDivider + 1, value.Length - intDivider - 1).Trim();
                }

                // Digits and dots before the first letter form the size, and the rest is the unit.
                // The first dot becomes the current culture's decimal separator, so "8.25pt" gives
                // "8,25" or "8.25" and "Point", matching later parsing in the current culture.
                string fontSizeStandardized = ReplaceFirstDot(fontStyleGraphics.Substring(0, IndexOfFirstLetter(fontStyleGraphics)).Trim());
                // pt becomes Point and world becomes World, the strings ParseFont compares. A size
                // with no unit, such as "12", makes IndexOfFirstLetter run past the end, and the
                // dictionary comes back empty.
                string graphicsUnit = ReplaceGraphicsUnit(fontStyleGraphics.Substring(IndexOfFirstLetter(fontStyleGraphics)).Trim());

                // All parsing finishes before the first Add, so the result holds either all four
                // keys or none.
                retVal.Add("FontFamily", fontFamily);
                retVal.Add("FontStyle", fontSize);
                retVal.Add("FontSize", fontSizeStandardized);
                retVal.Add("GraphicsUnit", graphicsUnit);
            }
            catch (Exception)
            {

            }

            return retVal;
        }

        /// <summary>
        /// Splits border value into four parts: border style, width, color and direction (ex. Left, Right, Top or Bottom) as BorderStyle, BorderWidth, BorderColor and BorderDirection
        /// </summary>
        /// <param name="value">Value queued in border xml attribute</param>
        /// <returns>Dictionary with border values</returns>
        private static Dictionary<string, string> StandardizeBorder(string value)
        {
            Dictionary<string, string> retVal = new Dictionary<string, string>();

            try
            {
                // Expects style, width, color and direction: "Solid, 1, Black, Left" gives Solid,
                // 1, Black and Left.
                int intDivider = value.IndexOf(',');
                int intDecDivider = value.IndexOf(",", intDivider + 1);
                int intLastDivider = value.LastIndexOf(",");

                string borderStyle = value.Substring(0, intDivider).Trim();
                string borderWidth = value.Substring(intDivider + 1, intDecDivider - intDivider - 1).Trim();
                // The color spans from the second comma to the last one. In "Solid, 1, 255, 0, 0,
                // Left" the color 255, 0, 0 stays in one piece for ParseColor. With fewer than
                // three commas a Substring length goes negative and an empty dictionary is
                // returned, since no Add has run yet.
                string borderColor = value.Substring(intDecDivider + 1, intLastDivider - intDecDivider - 1).Trim();
                string borderDirection = value.Substring(intLastDivider + 1, value.Length - intLastDivider - 1).Trim();

                retVal.Add("BorderStyle", borderStyle);
                retVal.Add("BorderWidth", borderWidth);
                retVal.Add("BorderColor", borderColor);
                retVal.Add("BorderDirection", borderDirection);

            }
            catch (Exception)
            {

            }

            return retVal;
        }

        private static string ReplaceAlign(string value)
        {
            // Rewrites horizontal-first position words into ContentAlignment member names, which
            // put the vertical part first and use Middle for the centered row. LeftTop gives
            // TopLeft and LeftCenter gives MiddleLeft. Replacement is case-sensitive and works on
            // substrings, and names already in the target form pass unchanged.
            string retVal = value.Replace("CenterCenter", "MiddleCenter").Replace("LeftCenter", "MiddleLeft").Replace("RightCenter", "MiddleRight");
            retVal = retVal.Replace("CenterTop", "TopCenter").Replace("LeftTop", "TopLeft").Replace("RightTop", "TopRight");
            retVal = retVal.Replace("CenterBottom", "BottomCenter").Replace("LeftBottom", "BottomLeft").Replace("RightBottom", "BottomRight");
            return retVal;
        }

        private static string ReplaceGraphicsUnit(string value)
        {
            // Other units, such as px, are returned unchanged and later fall back to World in
            // SetGraphicsUnit.
            switch (value.ToUpper())
            {
                case "PT":
                    return "Point";
                case "WORLD":
                    return "World";
                default:
                    return value;
            }
        }

        private static string ReplaceLowerRelation(string value)
        {
            // Flips only the two less-than forms, so an operator written left of the variable
            // reads as a bound on it: 0 <= X becomes >=. Other operators are returned unchanged.
            if (value == "<=")
                return ">=";
            if (value == "<")
                return ">";
            return value;
        }

        private static int IndexOfFirstLetter(string value)
        {
            int intI = 0;
            // Returns the index of the first character that is not an ASCII digit or a dot, which
            // need not be a letter: "8.25pt" and "8.25 pt" both give 4. A string made only of
            // digits and dots, or an empty one, runs past the end and throws
            // IndexOutOfRangeException.
            while (value[intI] == '0' || value[intI] == '1' || value[intI] == '2' || value[intI] == '3' || value[intI] == '4' || value[intI] == '5' || value[intI] == '6' || value[intI] == '7' || value[intI] == '8' || value[intI] == '9' || value[intI] == '.')
                intI++;

            return intI;
        }

        private static string ReplaceFirstDot(string value)
        {
            // Only the first dot is replaced, so "8.25" becomes 8,25 under a culture whose
            // separator is a comma. Later dots stay.
            if (value.Contains('.'))
            {
                int intPosition = value.IndexOf('.');
                string retVal = value.Substring(0, intPosition) + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + value.Substring(intPosition + 1, value.Length - intPosition - 1);
                return retVal;
            }
            return value;
        }

        private static bool IsBase10Integer(string value)
        {
            int valueInt;
            // int.TryParse in the current culture accepts a leading sign and surrounding
            // whitespace but rejects values outside the int range. In ParseColor, "4294967295"
            // therefore goes to the color-name branch and yields black.
            return int.TryParse(value, out valueInt);
        }

        #endregion
    }
}
