/*
 * Reads table formatting from an XML settings node and converts between a semicolon-separated
 * "Key:value" style string and TableStyle, PanelStyle, Font and Color objects. Load fetches one
 * CDATA string per named child through CompatibilityHelper.StringFromCData and hands each to
 * ParseTableStyle. ParseTableStyle splits the string on ';' and passes each value to a smaller
 * parser for fonts, colors, alignment, border parts, trimming or word wrap. TableStyleToC1String
 * writes a TableStyle back out in the same key format, using ContentAlignment2TextAlign and
 * BorderStyle2C1String as the reverse mappings of ParseAlignment and ParseBorderStyle. Measure
 * styles must be loaded before exception styles, because an exception copies the font of the
 * measure style with the same unique name.
 */
using System;
using System.Linq;
using System.Xml;
using Calrivex.Lib;
using System.Drawing;
using System.Drawing.Drawing2D;
using Calrivex.Lib.Core;
using Calrivex.Lib.Compatibility;

namespace Calrivex.Lib.CP3
{
	public class TableSettingsLoader
	{
		/// <summary>
		/// Fills the passed tableSettings in place rather than returning a new object. Each fixed
		/// style slot is read from a child element of the same name; an empty string gives a style
		/// with every default from ParseTableStyle, including the default border.
		/// </summary>
		public static void Load(XmlNode node, TableSettings tableSettings)
		{
			string data = "";
			data = CompatibilityHelper.StringFromCData(node, "TableRowHeaderStyle");
			tableSettings.RowHeaderStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "TableColumnHeaderStyle");
			tableSettings.ColumnHeaderStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "TableExtraRowHeaderStyle");
			tableSettings.ExtraRowHeaderStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "TableExtraColumnHeaderStyle");
			tableSettings.ExtraColumnHeaderStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "DataStyle");
			tableSettings.DataStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "EmptyArea");
			tableSettings.EmptyAreaStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QuerySumsRightStyle");
			tableSettings.SumsRightStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QuerySumsBottomStyle");
			tableSettings.SumsBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QuerySumsRightBottomStyle");
			tableSettings.SumsRightBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryPercentInSetRightStyle");
			tableSettings.PercentInSetRightStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryPercentInSetBottomStyle");
			tableSettings.PercentInSetBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryPercentInSetRightBottomStyle");
			tableSettings.PercentInSetRightBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryPercentInSeriesRightStyle");
			tableSettings.PercentInSeriesRightStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryPercentInSeriesBottomStyle");
			tableSettings.PercentInSeriesBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryPercentInSeriesRightBottomStyle");
			tableSettings.PercentInSeriesRightBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryMaxStyle");
			tableSettings.MaxStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryMinStyle");
			tableSettings.MinStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryAverageRightStyle");
			tableSettings.AverageRightStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryAverageBottomStyle");
			tableSettings.AverageBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryAverageRightBottomStyle");
			tableSettings.AverageRightBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryRankRightStyle");
			tableSettings.RankRightStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryRankBottomStyle");
			tableSettings.RankBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryRankRightBottomStyle");
			tableSettings.RankRightBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryDifferenceRightStyle");
			tableSettings.DifferenceRightStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryDifferenceBottomStyle");
			tableSettings.DifferenceBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QueryDifferenceRightBottomStyle");
			tableSettings.DifferenceRightBottomStyle = ParseTableStyle(data);

			data = CompatibilityHelper.StringFromCData(node, "QuerySubtotalStyle");
			tableSettings.SubtotalStyle = ParseTableStyle(data);
			// The subtotal style is always right-aligned, whatever TextAlign the stored string
			// held, because this assignment runs after parsing.
			tableSettings.SubtotalStyle.TextAlign = ContentAlignment.MiddleRight;

			// Per-measure data styles are keyed by MemberUniqueName. A member whose DataStyle is
			// empty is skipped, so it gets no entry and later exception styles for it keep their
			// own fonts.
			XmlNodeList measures = node.SelectNodes("QueryMeasuresStyles/QueryAxisMember");
			if (measures.Count > 0)
			{
				string uniqueName;
				TableStyle tableStyle;
				foreach (XmlNode subNode in measures)
				{
					uniqueName = CompatibilityHelper.StringFromCData(subNode, "MemberUniqueName");
					data = CompatibilityHelper.StringFromCData(subNode, "DataStyle");
					if (!string.IsNullOrEmpty(data))
					{
						tableStyle = ParseTableStyle(data);
						tableSettings.MeasureStyles.Add(uniqueName, tableStyle);
					}
				}// end foreach node
			}

			// When several QueryExceptionsStyles elements exist, only the last one is read; the
			// earlier ones are ignored.
			XmlNodeList queryExceptionsStylesNodes = node.SelectNodes("QueryExceptionsStyles");
			int queryExceptionsStylesNodesCount = queryExceptionsStylesNodes.Count;
			XmlNodeList measuresExceptions = null;
			if (queryExceptionsStylesNodesCount > 0)
			{
				measuresExceptions = queryExceptionsStylesNodes[queryExceptionsStylesNodesCount - 1].SelectNodes("QueryAxisMember");
			}

			if (measuresExceptions != null && measuresExceptions.Count > 0)
			{
				TableStyle maxTableStyle, minTableStyle;
				double maxValue, minValue;
				string uniqueName;
				bool emptyCells;
				string caption = null;
				QueryException queryException;
				foreach (XmlNode subNode in measuresExceptions)
				{
					uniqueName = CompatibilityHelper.StringFromCData(subNode, "MemberUniqueName");
					// Both exception styles are parsed in full and then given fixed names, so the
					// name never comes from the stored string.
					data = CompatibilityHelper.StringFromCData(subNode, "QueryExceptionMaxStyle");
					maxTableStyle = ParseTableStyle(data);
					maxTableStyle.Name = "MaxStyle";
					data = CompatibilityHelper.StringFromCData(subNode, "QueryExceptionMinStyle");
					minTableStyle = ParseTableStyle(data);
					minTableStyle.Name = "MinStyle";
					data = CompatibilityHelper.StringFromCData(subNode, "QueryExceptionMaxValue");
					// The invariant culture makes "1.5" read with a dot on any machine. A value
					// that is empty or not a number makes double.Parse throw, which stops Load and
					// leaves any later exceptions unloaded.
					maxValue = double.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
					data = CompatibilityHelper.StringFromCData(subNode, "QueryExceptionMinValue");
					minValue = double.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
					data = CompatibilityHelper.StringFromCData(subNode, "MemberCaption");
					caption = data;
					data = CompatibilityHelper.StringFromCData(subNode, "QueryExceptionEmptyCells");
					// A missing or empty QueryExceptionEmptyCells counts as true. Otherwise
					// bool.Parse accepts "True" or "false" in any case and throws on anything
					// else.
					emptyCells = true;
					if (!string.IsNullOrEmpty(data))
					{
						emptyCells = bool.Parse(data);
					}
					queryException = new QueryException(uniqueName, minValue, maxValue, minTableStyle, maxTableStyle, caption, emptyCells);
					// This depends on the measure loop above having run first. It replaces the
					// parsed fonts of both the min and max style with the measure's font, so
					// exception cells keep the measure's typeface and only colors and borders
					// differ.
					if (tableSettings.MeasureStyles.ContainsKey(uniqueName))
					{
						queryException.MaxStyle.Font = tableSettings.MeasureStyles[uniqueName].Font;
						queryException.MinStyle.Font = tableSettings.MeasureStyles[uniqueName].Font;
					}
					tableSettings.ExceptionStyles.Add(queryException);
				}
			}
		}

		/// <summary>
		/// Builds the same key format that ParseTableStyle reads. For example, Tahoma 8.25pt Bold
		/// on white with black text, centered, and a default border gives
		/// "Font:Tahoma,8.25pt,style=Bold;BackColor:255,255,255;ForeColor:0,0,0;TextAlign:CenterCenter;Trimming:None;WordWrap:True;Border:Flat,1,236,233,216,Both;".
		/// Colors are written as R,G,B only, so the alpha channel is dropped.
		/// </summary>
		public static string TableStyleToC1String(TableStyle tableStyle)
		{
			string c1Style = "";
			// font
			c1Style += "Font:";
			c1Style += tableStyle.Font.FontFamily.Name.ToString();
			c1Style += ",";
			// The size is written with the invariant culture so that ParseTableFont, which also
			// parses with the invariant culture, reads the decimal point back correctly.
			c1Style += tableStyle.Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// GraphicsUnit.Point becomes the "pt" suffix that ParseTableFont looks for; other
			// units are written under their enum names.
			c1Style += tableStyle.Font.Unit.ToString().Replace("Point", "pt");
			c1Style += ",";
			c1Style += "style=";
			c1Style += tableStyle.Font.Style.ToString();
			c1Style += ";";

			// backcolor
			c1Style += "BackColor:";
			c1Style += tableStyle.BackColor.R.ToString();
			c1Style += ",";
			c1Style += tableStyle.BackColor.G.ToString();
			c1Style += ",";
			c1Style += tableStyle.BackColor.B.ToString();
			c1Style += ";";

			// forecolor
			c1Style += "ForeColor:";
			c1Style += tableStyle.ForeColor.R.ToString();
			c1Style += ",";
			c1Style += tableStyle.ForeColor.G.ToString();
			c1Style += ",";
			c1Style += tableStyle.ForeColor.B.ToString();
			c1Style += ";";

			// textalign
			c1Style += "TextAlign:";
			// All nine ContentAlignment values have a mapping, so this always yields a name that
			// ParseAlignment accepts.
			c1Style += ContentAlignment2TextAlign(tableStyle.TextAlign);
			c1Style += ";";

			// trimming
			c1Style += "Trimming:";
			c1Style += tableStyle.Trimming.ToString();
			c1Style += ";";

			// wordwrap
			c1Style += "WordWrap:";
			if (tableStyle.WordWrap)
			{
				c1Style += "True";
			}
			else
			{
				c1Style += "False";
			}
			c1Style += ";";

			// border
			c1Style += "Border:";
			// A BorderStyle outside the eight mapped cases, such as NotSet, is written as an empty
			// string; on reading, ParseBorderStyle turns that back into NotSet.
			c1Style += BorderStyle2C1String(tableStyle.BorderStyle);
			c1Style += ",";
			c1Style += tableStyle.BorderWidth.ToString();
			c1Style += ",";
			c1Style += tableStyle.BorderColor.R.ToString();
			c1Style += ",";
			c1Style += tableStyle.BorderColor.G.ToString();
			c1Style += ",";
			c1Style += tableStyle.BorderColor.B.ToString();
			c1Style += ",";
			c1Style += tableStyle.BorderDirection.ToString();
			c1Style += ";";

			return c1Style;
		}

		/// <summary>
		/// Reads a panel style from "Key:value" pairs separated by ';'. Unknown keys are ignored,
		/// and the font is Tahoma 8 point Regular unless FontFamily, FontSize, FontStyle or
		/// GraphicsUnit entries override it. FontSize is parsed with the current culture, unlike
		/// the invariant parsing in ParseTableFont.
		/// </summary>
		public static PanelStyle ParsePanelStyle(string data)
		{
			PanelStyle panelStyle = new PanelStyle();
			string fontFamily = "Tahoma";
			float fontSize = 8; // default fontsize and fontunit
			GraphicsUnit fontUnit = GraphicsUnit.Point;
			FontStyle fontStyle = FontStyle.Regular;

			string[] arrData = data.Split(';');
			string unit, sGradientMode;
			Font font;

			// compiles panel style
			foreach (string item in arrData)
			{
				// An entry with no ':' (such as the empty piece after a trailing ';') matches no
				// case and is skipped. Values are taken from the second ':' field, so anything
				// after a further colon is lost.
				switch (item.Split(':')[0])
				{
					case "ForeColor":
						panelStyle.ForeColor = ParseColor(item.Split(':')[1]);
						break;
					case "BackColor1":
						panelStyle.BackColor = ParseColor(item.Split(':')[1]);
						break;
					case "BackColor2":
						panelStyle.BackColor2 = ParseColor(item.Split(':')[1]);
						break;
					case "FontFamily":
						fontFamily = item.Split(':')[1];
						break;
					case "FontSize":
						fontSize = float.Parse(item.Split(':')[1]);
						break;
					case "FontStyle":
						fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), item.Split(':')[1]);
						break;
					case "GraphicsUnit":
						unit = item.Split(':')[1];
						fontUnit = (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), unit);
						break;
                    // "None" is skipped because LinearGradientMode has no member of that name and
                    // Enum.Parse would throw; the panel keeps whatever GradientMode it was
                    // constructed with.
                    case "GradientMode":
                        sGradientMode = item.Split(':')[1];
                        if (sGradientMode != "None")
                        {
                            panelStyle.GradientMode = (LinearGradientMode)Enum.Parse(typeof(LinearGradientMode), sGradientMode);
                        }
                        break;
				}// end switch
			}// end foreach

			// The font is built only after the loop, so font entries may appear in any order and
			// each one still contributes.
			font = new Font(fontFamily, fontSize, fontStyle, fontUnit);
			panelStyle.Font = font;

			return panelStyle;
		} 

		/// <summary>
		/// Turns a string such as
		/// "Font:Arial,10pt;BackColor:255,0,0;TextAlign:LeftCenter;Border:Flat,1,0,0,0,Both" into a
		/// TableStyle. Keys that are missing keep the defaults set below, and unknown keys are
		/// ignored.
		/// </summary>
		public static TableStyle ParseTableStyle(string data)
		{
			// The default font is defined as 11 world units and then rebuilt at its point
			// equivalent, so the default, like every font from ParseTableFont, is expressed in
			// points.
			Font font = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.World);
			float sizePoints = font.SizeInPoints;
			font = new Font("Tahoma", sizePoints, FontStyle.Regular, GraphicsUnit.Point);

			Color backColor = Color.White;
			Color foreColor = Color.Black;
			ContentAlignment textAlign = ContentAlignment.MiddleCenter;
			BorderStyle borderStyle = BorderStyle.NotSet;
			Color borderColor = Color.Black;
			int borderWidth = 1;
			BorderDirection borderDirection = BorderDirection.Both;
			StringTrimming trimming = StringTrimming.None;
			bool wordWrap = true;

			string[] arrData = data.Split(';');
			string item = "";
			string sColorName = "";
			int r = 0, g = 0, b = 0;

			foreach (string sItem in arrData)
			{
				switch (sItem.Split(':')[0])
				{
					case "Font":
						item = sItem.Split(':')[1];
						font = ParseTableFont(item);
						break;
					case "BackColor":
						sColorName = sItem.Split(':')[1];
						backColor = ParseColor(sColorName);
						// The comma form "r,g,b" gives an opaque RGB color. Any other value ends
						// up looked up as a known color name.
						if (sColorName.Contains(","))
						{
							r = int.Parse(sColorName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0]);
							g = int.Parse(sColorName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1]);
							b = int.Parse(sColorName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[2]);
							Color aColor = Color.FromArgb(255, r, g, b);
							backColor = aColor;
						}
						else
						{
							backColor = Color.FromName(sColorName);
						}
						break;
					// BackColor2 writes to the same backColor variable, so whichever of BackColor
					// and BackColor2 comes later in the string decides the background.
					case "BackColor2":
						sColorName = sItem.Split(':')[1];
						backColor = ParseColor(sColorName);
						break;
					case "ForeColor":
						sColorName = sItem.Split(':')[1];
						foreColor = ParseColor(sColorName);
						break;
					case "TextAlign":
						item = sItem.Split(':')[1];
						textAlign = ParseAlignment(item);
						break;
					// The border value has the form "style,width,r,g,b,direction" or
					// "style,width,colorName,direction". Each sub-parser splits the same text and
					// picks its own fields, so a value with too few fields throws.
					case "Border":
						item = sItem.Split(':')[1].Replace(";", "");
						borderStyle = ParseBorderStyle(item);
						borderWidth = ParseBorderWidth(item);
						borderColor = ParseBorderColor(item);
						borderDirection = ParseBorderDirection(item);
						break;
					case "Trimming":
						item = sItem.Split(':')[1].Replace(";", "");
						trimming = ParseTrimming(item);
						break;
					case "WordWrap":
						string sWordWrap = sItem.Split(':')[1].Replace(";", "");
						wordWrap = ParseWordWrap(sWordWrap);
						break;
				}// end switch
			}// end foreach

			TableStyle tableStyle = new TableStyle();
			tableStyle.BackColor = backColor;
			tableStyle.ForeColor = foreColor;
			tableStyle.Font = font;
			tableStyle.TextAlign = textAlign;
			tableStyle.BorderStyle = borderStyle;
			tableStyle.BorderWidth = borderWidth;
			tableStyle.BorderColor = borderColor;
			tableStyle.BorderDirection = borderDirection;
			tableStyle.Trimming = trimming;
			tableStyle.WordWrap = wordWrap;

			// NotSet means there was no Border entry or its style name was not recognized. The
			// default then replaces the style, width and color, including any width or color that
			// was parsed, but keeps the parsed direction.
			if (tableStyle.BorderStyle == BorderStyle.NotSet)
			{
				SetDefaultBorder(tableStyle);
			}

			return tableStyle;
		}

		/// <summary>
		/// Accepts three forms. "0,128,255" gives an opaque color with R=0, G=128 and B=255. A
		/// plain integer is treated as an OLE color, whose low byte is red, so "255" gives red. Any
		/// other text is looked up by color name.
		/// </summary>
		public static Color ParseColor(string colorName)
		{
			Color res = Color.Blue;
			if (colorName.Contains(","))
			{
				int r = int.Parse(colorName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0]);
				int g = int.Parse(colorName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1]);
				int bColor = int.Parse(colorName.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[2]);
				res = Color.FromArgb(255, r, g, bColor);
			}
			else if (IsNumeric(colorName))
			{
				int iColor = int.Parse(colorName);
				res = System.Drawing.ColorTranslator.FromOle(iColor);
			}
			else
			{
				res = Color.FromName(colorName);
			}
			return res;
		}

		/// <summary>
		/// Expects "Family,sizeUnit" with an optional "style=" part, for example
		/// "Arial,10pt,style=Bold" gives Arial 10 point Bold. The size must be the second comma
		/// field, so a string without a comma throws. A size with none of the pt, world or px
		/// suffixes keeps the 8.25 point default.
		/// </summary>
		public static Font ParseTableFont(string data)
		{
			string[] arrData = data.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			string fontFamily = "Tahoma";
			float fontSize = float.Parse("8.25", System.Globalization.CultureInfo.InvariantCulture); // default font size
			GraphicsUnit fontUnit = GraphicsUnit.Point;
			FontStyle fontStyle = FontStyle.Regular;

			fontFamily = arrData[0];

			string fSizeUnit = arrData[1];
			string sunit = "";

			// "pt" is tested first; a size such as "12px" contains neither "pt" nor "world" and
			// falls through to the pixel branch.
			if (fSizeUnit.Contains("pt"))
			{
				fontUnit = GraphicsUnit.Point;
				sunit = fSizeUnit.Replace("pt", "");
				fontSize = float.Parse(sunit, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			else if (fSizeUnit.Contains("world"))
			{
				fontUnit = GraphicsUnit.World;
				sunit = fSizeUnit.Replace("world", "");
				fontSize = float.Parse(sunit, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			else if (fSizeUnit.Contains("px"))
			{
				fontUnit = GraphicsUnit.Pixel;
				sunit = fSizeUnit.Replace("px", "");
				fontSize = float.Parse(sunit, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}

			string[] arrStyle;
			if (data.Contains("style="))
			{
				// Everything after "style=" is parsed as the style. A list such as "Bold, Italic",
				// as written by TableStyleToC1String for combined flags, works because Enum.Parse
				// accepts comma-separated names.
				arrStyle = System.Text.RegularExpressions.Regex.Split(data, "style=");
				fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), arrStyle[1]);
			}
			Font font = new Font(fontFamily, fontSize, fontStyle, fontUnit);

			// World and pixel sizes are converted to points, so every font returned here uses
			// GraphicsUnit.Point.
			if (fontUnit != GraphicsUnit.Point)
			{
				float sizePoints = font.SizeInPoints;
				font = new Font(fontFamily, sizePoints, fontStyle, GraphicsUnit.Point);
			}

			return font;
		}

		/// <summary>
		/// Stored names put the horizontal part first ("LeftTop"), while ContentAlignment puts the
		/// vertical part first (TopLeft). Unknown names fall back to MiddleCenter.
		/// </summary>
		public static ContentAlignment ParseAlignment(string data)
		{
			ContentAlignment res = ContentAlignment.MiddleCenter;
			switch (data)
			{
				case "CenterBottom":
					res = ContentAlignment.BottomCenter;
					break;
				case "CenterCenter":
					res = ContentAlignment.MiddleCenter;
					break;
				case "CenterTop":
					res = ContentAlignment.TopCenter;
					break;
				case "LeftBottom":
					res = ContentAlignment.BottomLeft;
					break;
				case "LeftCenter":
					res = ContentAlignment.MiddleLeft;
					break;
				case "LeftTop":
					res = ContentAlignment.TopLeft;
					break;
				case "RightBottom":
					res = ContentAlignment.BottomRight;
					break;
				case "RightCenter":
					res = ContentAlignment.MiddleRight;
					break;
				case "RightTop":
					res = ContentAlignment.TopRight;
					break;
			}
			return res;
		}

		/// <summary>
		/// Only the first comma field is read. Three stored names differ from the enum names:
		/// Fillet maps to Dashed, Flat to Solid and Raised to Ridge. Any other name gives NotSet,
		/// which makes ParseTableStyle apply the default border.
		/// </summary>
		public static BorderStyle ParseBorderStyle(string data)
		{
			BorderStyle borderStyle = BorderStyle.NotSet;
			switch (data.Split(',')[0])
			{
				case "Dotted":
					borderStyle = BorderStyle.Dotted;
					break;
				case "Double":
					borderStyle = BorderStyle.Double;
					break;
				case "Fillet":
					borderStyle = BorderStyle.Dashed;
					break;
				case "Flat":
					borderStyle = BorderStyle.Solid;
					break;
				case "Groove":
					borderStyle = BorderStyle.Groove;
					break;
				case "Inset":
					borderStyle = BorderStyle.Inset;
					break;
				case "None":
					borderStyle = BorderStyle.None;
					break;
				case "Raised":
					borderStyle = BorderStyle.Ridge;
					break;
			}
			return borderStyle;
		}

		/// <summary>
		/// The second field must be an integer; a missing or non-numeric field throws.
		/// </summary>
		public static int ParseBorderWidth(string data)
		{
			int borderWidth = 1;
			string strBorderWidth = data.Split(',')[1];
			borderWidth = int.Parse(strBorderWidth);
			return borderWidth;
		}

		/// <summary>
		/// When the third field is numeric, fields three to five are read as R, G and B, so
		/// "Flat,2,0,0,255,Both" gives opaque blue. Otherwise the third field is a color name, as
		/// in "Flat,1,Red,Both".
		/// </summary>
		public static Color ParseBorderColor(string data)
		{
			string sColor = data.Split(',')[2];
			Color borderColor = Color.Black;
			int r = 0, g = 0, b = 0;
			if (IsNumeric(sColor))
			{
				r = 0;	g = 0;	b = 0; 							// < Clear Color before read ! >
				r = int.Parse(data.Split(',')[2]);
				g = int.Parse(data.Split(',')[3]);
				b = int.Parse(data.Split(',')[4]);
				borderColor = Color.FromArgb(255, r, g, b);
			}
			else
			{
				borderColor = Color.FromName(sColor);
			}
			return borderColor;
		}

		/// <summary>
		/// Enum.Parse is case-sensitive here, and a name that does not match a StringTrimming
		/// member throws.
		/// </summary>
		public static StringTrimming ParseTrimming(string data)
		{
			StringTrimming trimming = (StringTrimming)Enum.Parse(typeof(StringTrimming), data);
			return trimming;
		}

		/// <summary>
		/// Only "true" in any letter case counts as true; any other text, including an empty value,
		/// means no wrapping.
		/// </summary>
		public static bool ParseWordWrap(string data)
		{
			if (data.ToLower() == "true")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// The direction is always the last field, so this works whether the color was written as
		/// three numbers or as one name. A value that does not match a BorderDirection member
		/// throws.
		/// </summary>
		public static BorderDirection ParseBorderDirection(string data)
		{
			string[] arrData = data.Split(',');
			string lastPart = arrData[arrData.Length - 1];
			BorderDirection borderDir = (BorderDirection)Enum.Parse(typeof(BorderDirection), lastPart);
			return borderDir;
		}

		public static string ContentAlignment2TextAlign(ContentAlignment data)
		{
			string res = string.Empty;
			switch (data)
			{
				case ContentAlignment.BottomCenter:
					res = "CenterBottom";
					break;
				case ContentAlignment.MiddleCenter:
					res = "CenterCenter";
					break;
				case ContentAlignment.TopCenter:
					res = "CenterTop";
					break;
				case ContentAlignment.BottomLeft:
					res = "LeftBottom";
					break;
				case ContentAlignment.MiddleLeft:
					res = "LeftCenter";
					break;
				case ContentAlignment.TopLeft:
					res = "LeftTop";
					break;
				case ContentAlignment.BottomRight:
					res = "RightBottom";
					break;
				case ContentAlignment.MiddleRight:
					res = "RightCenter";
					break;
				case ContentAlignment.TopRight:
					res = "RightTop";
					break;
			}
			return res;
		}
		/// <summary>
		/// Writes the stored border names that ParseBorderStyle reads, so each of these eight
		/// styles survives a write and read cycle unchanged.
		/// </summary>
		public static string BorderStyle2C1String(BorderStyle data)
		{
			string res = string.Empty;
			switch (data)
			{
				case BorderStyle.Dotted:
					res = "Dotted";
					break;
				case BorderStyle.Double:
					res = "Double";
					break;
				case BorderStyle.Dashed:
					res = "Fillet";
					break;
				case BorderStyle.Solid:
					res = "Flat";
					break;
				case BorderStyle.Groove:
					res = "Groove";
					break;
				case BorderStyle.Inset:
					res = "Inset";
					break;
				case BorderStyle.None:
					res = "None";
					break;
				case BorderStyle.Ridge:
					res = "Raised";
					break;
			}
			return res;
		}

		/// <summary>
		/// int.TryParse does not throw for bad or null input, so the result comes from TryParse
		/// alone. "12" and "-5" give true, while "12.5" and "Red" give false.
		/// </summary>
		public static bool IsNumeric(string data)
		{
			bool retVal = true;
			try
			{
				int number;
				retVal = int.TryParse(data, out number);
			}
			catch
			{
				retVal = false;
			}
			return retVal;
		}

		/// <summary>
		/// Sets a solid border one unit wide in the RGB color 236,233,216. BorderDirection is left
		/// unchanged.
		/// </summary>
		public static void SetDefaultBorder(TableStyle style)
		{
			style.BorderStyle = BorderStyle.Solid;
			style.BorderWidth = 1;
			style.BorderColor = System.Drawing.Color.FromArgb(255, 236, 233, 216);
		}
	}
}
