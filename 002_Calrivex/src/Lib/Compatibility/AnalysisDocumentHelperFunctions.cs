/*
 * Converts between the program's document model and the platform's presentation, query and
 * connection types. It works in five areas: colour, font, alignment and trimming conversions
 * between the WPF and System.Drawing forms; lookups that pick style rules by their conditions and
 * match them to styles; deep copies of rules, positions and styles; building an OLAP or SQL query
 * from a stored query and cube description; and translating, linking and looking up query
 * parameters. Rule lookups go through GetConditionValue, which returns a dynamic value, so each
 * comparison against a table part or aggregate type is resolved at run time. Query building runs
 * in order: parameters are translated, an MDX command object is chosen, MakeConnectionData builds
 * connection settings, and Query picks a data provider. The PopulateMeta methods use reflection to
 * fill in configuration properties that have no entry in their Values store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Calrivex.Meta.Presentation;
using Calrivex.Meta.Document;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Core;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.Compatibility
{
    /// <summary>
    /// Holds only static extension and helper methods and keeps no state of its own, so each method
    /// works only on the objects passed to it.
    /// </summary>
    public static class AnalysisDocumentHelperFunctions
    {
        /// <summary>
        /// Create a new analysis
        /// </summary>
        public static void NewAnalysis(this AnalysisProject project, string name)
        {
            // Name and Caption both start as the given name; the new document is appended to the
            // project and not returned.
            AnalysisDocument newAnalysis = new AnalysisDocument { Name = name, Caption = name };
            project.Add(newAnalysis);
        }

        #region querry

        /// <summary>
        /// Renumbers the rule ordinals of the first presentation element so that Data rules come
        /// first and Measure rules follow, each group keeping its list order. Example: 2 Data and 3
        /// Measure rules get ordinals 0,1 and 2,3,4, and 4 is returned. The method returns -1 both
        /// when no rule matches and when any exception occurs. Ordinals already assigned before a
        /// failure, such as a rule that is not a StyleRule, are kept. Rules of any other table part
        /// are left unchanged.
        /// </summary>
        public static int SortStylesFromXML(this DocumentBase DB)
        {
            try
            {
                var rules = DB.Presentation.FirstOrDefault().StyleRules;
                List<IStyleRule> ForMeasures = rules.Where(w => w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.Measure).ToList();
                List<IStyleRule> ForData = rules.Where(w => w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.Data).ToList();
                // Starts at -1 because of the pre-increment, so the first rule gets ordinal 0 and
                // the returned value is the last ordinal assigned, or -1 when nothing was
                // assigned.
                int i = -1;
                foreach (var item in ForData)
                {
                    // The direct cast throws for any IStyleRule that is not a StyleRule, and the
                    // catch below turns that into -1.
                    var rule = (StyleRule)item;
                    rule.Ordinal = ++i;
                }
                foreach (var item in ForMeasures)
                {
                    var rule = (StyleRule)item;
                    rule.Ordinal = ++i;
                }
                return i;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Comparison delegate for List.Sort that orders rules by ascending Ordinal. Null rules
        /// sort before every non-null rule, two nulls compare equal, and equal ordinals give 0.
        /// </summary>
        private static int CompareRulesByOrdinals(IStyleRule x, IStyleRule y)
        {
            if (x == null) if (y == null) return 0; else return -1;
            else if (y == null) return 1;
            else if (x.Ordinal < y.Ordinal) return -1;
            else if (y.Ordinal < x.Ordinal) return 1;
            else return 0;
        }

        #endregion

        #region helper functions

        /// <summary>
        /// Translates simple color to windows media color
        /// </summary>
        public static System.Windows.Media.Color ToMediaColor(this SimpleColor color)
        {
            // A null colour gives the default struct, whose four channels are all zero, meaning
            // fully transparent black.
            if (color == null)
                return new System.Windows.Media.Color();
            else return System.Windows.Media.Color.FromArgb((byte)color.A, (byte)color.R, (byte)color.G, (byte)color.B);
        }

        /// <summary>
        /// Translates simple color to drawing color
        /// </summary>
        public static System.Drawing.Color ToDrawingColor(this SimpleColor color)
        {
            // The byte casts feed each channel into the int-based FromArgb; a null colour gives
            // the empty default Color.
            if (color != null)
                return System.Drawing.Color.FromArgb((int)(byte)color.A, (int)(byte)color.R, (int)(byte)color.G, (int)(byte)color.B); 
            else return new System.Drawing.Color();
        }

        /// <summary>
        /// Translates simple color to drawing color with changed RGB values
        /// </summary>
        public static System.Drawing.Color ToDrawingColorInverted(this SimpleColor color)
        {
            // The FromArgb arguments are taken in the order B, G, R, A, so the blue value becomes
            // alpha, green becomes red, red becomes green and alpha becomes blue.
            if (color != null)
                return System.Drawing.Color.FromArgb((int)(byte)color.B, (int)(byte)color.G, (int)(byte)color.R, (int)(byte)color.A); 
            else return new System.Drawing.Color();

        }

        /// <summary>
        /// Translates drawing color to simple color
        /// </summary>
        public static SimpleColor ToSimpleColor(this System.Drawing.Color color)
        {
            // Copies all four channels unchanged, so ToDrawingColor on the result gives back the
            // same ARGB values.
            return new SimpleColor { A = color.A, R = color.R, G = color.G, B = color.B };
        }

        /// <summary>
        /// Translates windows media color to simple color
        /// </summary>
        public static SimpleColor ToSimpleColor(this System.Windows.Media.Color color)
        {
            // Same channel copy for the WPF colour type, the counterpart of ToMediaColor.
            return new SimpleColor { A = color.A, R = color.R, G = color.G, B = color.B };
        }

        /// <summary>
        /// Translates simple font to drawing font
        /// </summary>
        public static System.Drawing.Font ToDrawingFont(this SimpleFont font)
        {
            // Starts from Regular and adds Bold or Italic only on exact string matches; any other
            // weight or style, such as SemiBold or Oblique, becomes plain.
            System.Drawing.FontStyle fStyle = System.Drawing.FontStyle.Regular;
            // Bold is set only when the weight string equals the WPF Bold name, Italic only when
            // the style string equals the WPF Italic name.
            if (font.FontWeight == System.Windows.FontWeights.Bold.ToString()) fStyle |= System.Drawing.FontStyle.Bold;
            if (font.FontStyle == System.Windows.FontStyles.Italic.ToString()) fStyle |= System.Drawing.FontStyle.Italic;
            // The three-argument Font constructor measures the size in points, and the FontFamily
            // constructor throws when the named family is not installed.
            return new System.Drawing.Font(new System.Drawing.FontFamily(font.FontFamily), (float)font.FontSize, fStyle);
        }

        /// <summary>
        /// Translates drawing font to simple font
        /// </summary>
        public static SimpleFont ToSimpleFont(this System.Drawing.Font font)
        {
            // Every part is passed as a string, so the style arrives in its enum text form, for
            // example "Bold, Italic", and the unit as for example "Point"; turning them back into
            // a font is left to the parsing helper.
            return Calrivex.Lib.Compatibility.CubePlayer.CubePlayerParsingHelper.ParseFont(font.FontFamily.Name.ToString(), font.Size.ToString(), font.Style.ToString(), font.Unit.ToString());
        }

        /// <summary>
        /// Splits a combined drawing alignment into separate horizontal and vertical parts using
        /// the parsing helper's two translators.
        /// </summary>
        public static ContentAlignmentEx ToContentAlignmentEx(this System.Drawing.ContentAlignment ca)
        {
            return new ContentAlignmentEx
            {
                Horizontal = Calrivex.Lib.Compatibility.CubePlayer.CubePlayerParsingHelper.TranslateHorizontalAlignment(ca),
                Vertical = Calrivex.Lib.Compatibility.CubePlayer.CubePlayerParsingHelper.TranslateVerticalAlignment(ca),
            };
        }

        /// <summary>
        /// Builds the ContentAlignment flag by first picking the top-row value for the horizontal
        /// part and then multiplying it up to the wanted row. The enum values grow by a factor of
        /// 16 per row: TopLeft 1, TopCenter 2, TopRight 4, MiddleRight 64, BottomRight 1024.
        /// </summary>
        public static System.Drawing.ContentAlignment ToContentAlignment(this ContentAlignmentEx cae)
        {
            // Holds the alignment as a plain integer so the row change can be done by
            // multiplication before the final cast.
            Int32 ca = 0;
            // A missing horizontal entry is treated as centred, the same as any value other than
            // Left or Right.
            if (cae.Values["Horizontal"] == null) ca = (Int32)System.Drawing.ContentAlignment.TopCenter;
            else
            {
                if (cae.Horizontal == System.Windows.HorizontalAlignment.Left) ca = (Int32)System.Drawing.ContentAlignment.TopLeft;
                else if (cae.Horizontal == System.Windows.HorizontalAlignment.Right) ca = (Int32)System.Drawing.ContentAlignment.TopRight;
                else ca = (Int32)System.Drawing.ContentAlignment.TopCenter;
            }
            // MiddleRight / 4 is 16, which moves a top-row value to the middle row. Example:
            // TopCenter 2 times 16 gives 32, MiddleCenter. A missing vertical entry is therefore
            // treated as middle.
            if (cae.Values["Vertical"] == null) ca *= ((Int32)System.Drawing.ContentAlignment.MiddleRight / 4);
            else
            {
                // Top keeps the top-row value; BottomRight / 4 is 256, so TopRight 4 becomes 1024,
                // BottomRight. Any other vertical value, including Stretch and Center, goes to the
                // middle row.
                if (cae.Vertical == System.Windows.VerticalAlignment.Top) ca = ca;
                else if (cae.Vertical == System.Windows.VerticalAlignment.Bottom) ca *= ((Int32)System.Drawing.ContentAlignment.BottomRight / 4);
                else ca *= ((Int32)System.Drawing.ContentAlignment.MiddleRight / 4);
            }
            // The product is always one of the nine single-flag ContentAlignment values, because
            // both factors are powers of two chosen from the enum itself.
            return (System.Drawing.ContentAlignment)ca;
        }

        /// <summary>
        /// Only the two ellipsis kinds have a match; WPF TextTrimming.None and any other value give
        /// StringTrimming.None.
        /// </summary>
        public static System.Drawing.StringTrimming ToDrawingTrimming(this System.Windows.TextTrimming tt)
        {
            System.Drawing.StringTrimming st = System.Drawing.StringTrimming.None;
            if (tt == System.Windows.TextTrimming.CharacterEllipsis) st = System.Drawing.StringTrimming.EllipsisCharacter;
            else if (tt == System.Windows.TextTrimming.WordEllipsis) st = System.Drawing.StringTrimming.EllipsisWord;
            return st;
        }

        /// <summary>
        /// Reverse mapping: StringTrimming.Character, Word, EllipsisPath and None all give
        /// TextTrimming.None, so a round trip keeps only the two ellipsis modes.
        /// </summary>
        public static System.Windows.TextTrimming ToWinTrimming(this System.Drawing.StringTrimming st)
        {
            System.Windows.TextTrimming tt = System.Windows.TextTrimming.None;
            if (st == System.Drawing.StringTrimming.EllipsisCharacter) tt = System.Windows.TextTrimming.CharacterEllipsis;
            else if (st == System.Drawing.StringTrimming.EllipsisWord) tt = System.Windows.TextTrimming.WordEllipsis;
            return tt;
        }

        /// <summary>
        /// A ref extension on the struct, so the caller's own variable is overwritten. If the
        /// converter rejects the string it throws before the assignment and the variable keeps its
        /// old value.
        /// </summary>
        public static void FromString(this ref System.Windows.FontWeight fontWeight, string stringWeight)
        {
            System.Windows.FontWeightConverter fwc = new System.Windows.FontWeightConverter();
            fontWeight = (System.Windows.FontWeight)fwc.ConvertFromString(stringWeight);
        }

        /// <summary>
        /// Same pattern for FontStyle, parsed by the WPF FontStyleConverter.
        /// </summary>
        public static void FromString(this ref System.Windows.FontStyle fontStyle, string stringStyle)
        {
            System.Windows.FontStyleConverter fsc = new System.Windows.FontStyleConverter();
            fontStyle = (System.Windows.FontStyle)fsc.ConvertFromString(stringStyle);
        }

        /// <summary>
        /// Same pattern for FontStretch, parsed by the WPF FontStretchConverter.
        /// </summary>
        public static void FromString(this ref System.Windows.FontStretch fontStretch, string stringStretch)
        {
            System.Windows.FontStretchConverter fsc = new System.Windows.FontStretchConverter();
            fontStretch = (System.Windows.FontStretch)fsc.ConvertFromString(stringStretch);
        }

        #endregion

        #region settings

        /// <summary>
        /// Returns the default presentation's rules whose TablePart is Data, Measure,
        /// SpecialColumn, SpecialRow or Member, sorted by Ordinal. Any exception is passed to
        /// Utility.E and null is returned, so callers must handle a null list.
        /// </summary>
        public static List<IStyleRule> GetSortedRulesForOverridableStyles(this AnalysisDocument a)
        {
            try
            {
                var rules = a.Meta.Presentation.Default.StyleRules;
                // A rule without a TablePart condition yields null from GetConditionValue, and the
                // dynamic comparisons against the enum are false, so such rules are left out.
                List<IStyleRule> overrideRules = rules.Where(
                    w => w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.Data ||
                    w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.Measure ||
                    w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.SpecialColumn ||
                    w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.SpecialRow ||
                    w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.Member).ToList();
                // List.Sort is not stable, so rules that share an ordinal may come back in any
                // order relative to each other.
                overrideRules.Sort(CompareRulesByOrdinals);
                return overrideRules;
            }
            catch (Exception ex)
            {
                Utility.E(ex, true);
                return null;
            }

        }

        /// <summary>
        /// Collects the rules whose TablePart is ExceptionOver or ExceptionUnder, in the order they
        /// appear in the default presentation; no sorting and no exception handling.
        /// </summary>
        public static List<IStyleRule> GetRulesForExceptions(this AnalysisDocument a)
        {
            var rules = a.Meta.Presentation.Default.StyleRules;
            List<IStyleRule> rulesForExceptions = rules.Where(w => w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.ExceptionOver || w.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart) == TablePartEnum.ExceptionUnder).ToList();
            return rulesForExceptions;
        }

        #endregion

        #region styles for views

        /// <summary>
        /// Groups styles by aggregate type into three-slot lists: slot 0 holds Bottom, SubTotals or
        /// Min, slot 1 holds Right or Max, and slot 2 holds RightBottom. Example: one rule for
        /// SumsBoth/Right sets slot 1 of the SumsBoth entry and leaves slots 0 and 2 as new empty
        /// TablePartStyle objects.
        /// </summary>
        public static Dictionary<AggregateTypeEnum, List<IPresentationStyle>> GetStylesForViews(this AnalysisDocument a)
        {
            var rules = a.Meta.Presentation.Default.StyleRules;
            var styles = a.Meta.Presentation.Default.Styles;
            // Only rules that carry an AggregateType condition take part; the rest of the style
            // rules are ignored here.
            List<IStyleRule> rulesForView = rules.Where(w => w.Conditions.GetConditionValue(ConditionFunctionEnum.AggregateType) != null).ToList();
            Dictionary<AggregateTypeEnum, List<IPresentationStyle>> collectionStyles = new Dictionary<AggregateTypeEnum, List<IPresentationStyle>>();


            foreach (IStyleRule rule in rulesForView)
            {
                // Matches style and rule with Equals on the identification; a rule whose style is
                // missing is skipped without creating an entry.
                IEnumerable<IPresentationStyle> stylesForRule = styles.Where(s => s.Identification.Equals(rule.StyleID));
                if (stylesForRule.Count() == 0) continue;
                var styleForRule = stylesForRule.First();
                if (styleForRule == null) continue;
                // The dynamic condition value is converted to the enum at run time, so a value of
                // another type would throw here.
                AggregateTypeEnum key = rule.Conditions.GetConditionValue(ConditionFunctionEnum.AggregateType);
                TablePartEnum tablePart = rule.Conditions.GetConditionValue(ConditionFunctionEnum.TablePart);
                // Later rules overwrite earlier ones in the same slot. A rule whose table part
                // fits no slot still creates the three-slot entry for its key, filled with empty
                // styles.
                if (collectionStyles.ContainsKey(key))
                {
                    if (tablePart == TablePartEnum.Bottom) collectionStyles[key][0] = styleForRule;
                    else if (tablePart == TablePartEnum.Right) collectionStyles[key][1] = styleForRule;
                    else if (tablePart == TablePartEnum.RightBottom) collectionStyles[key][2] = styleForRule;
                    else if (tablePart == TablePartEnum.SubTotals || tablePart == TablePartEnum.Min) collectionStyles[key][0] = styleForRule;
                    else if (tablePart == TablePartEnum.Max) collectionStyles[key][1] = styleForRule;

                }
                else
                {
                    // The three placeholders guarantee that indexes 0 to 2 exist before any slot
                    // is assigned.
                    collectionStyles.Add(key, new List<IPresentationStyle> { new TablePartStyle(), new TablePartStyle(), new TablePartStyle() });
                    if (tablePart == TablePartEnum.Bottom) collectionStyles[key][0] = styleForRule;
                    else if (tablePart == TablePartEnum.Right) collectionStyles[key][1] = styleForRule;
                    else if (tablePart == TablePartEnum.RightBottom) collectionStyles[key][2] = styleForRule;
                    else if (tablePart == TablePartEnum.SubTotals || tablePart == TablePartEnum.Min) collectionStyles[key][0] = styleForRule;
                    else if (tablePart == TablePartEnum.Max) collectionStyles[key][1] = styleForRule;
                }
            }
            return collectionStyles;
        }

        #endregion

        #region styles for rules

        /// <summary>
        /// Get list of styles that correspond to rules
        /// </summary>
        public static List<IPresentationStyle> GetStylesForRules(this PresentationStyles styles, List<IStyleRule> rules)
        {
            // Result follows the order of the style collection, not the rule list, and each style
            // appears once even when several rules point to it.
            List<IPresentationStyle> stylesForRules = styles.Where(w => rules.Any(r => r.StyleID == w.Identification)).ToList();
            return stylesForRules;
        }

        /// <summary>
        /// Get list of styles that correspond to rules
        /// </summary>
        public static List<PresentationStyle> GetStylesForRulesInTheSameOrderAsRules(this PresentationStyles styles, List<IStyleRule> rules)
        {
            // Gives exactly one entry per rule in rule order; an entry is null when no style
            // matches or when the match is not a PresentationStyle, and a style shared by rules
            // appears more than once.
            List<PresentationStyle> stylesForRules = new List<PresentationStyle>();
            for (var i = 0; i < rules.Count; i++ )
                stylesForRules.Insert(i, GetStyleForRule(styles, rules[i]));
            return stylesForRules;
        }
        
        #endregion

        /// <summary>
        /// Get table style
        /// </summary>
        public static PresentationStyle GetTableStyle(this AnalysisDocument a, TablePartEnum part)
        {
            // Uses the first rule whose TablePart equals part; with no such rule GetStyleForRule
            // receives null and the result is null.
            return GetStyleForRule(a.Meta.Presentation.Default.Styles, GetRules(a.Meta.Presentation.Default.StyleRules, ConditionFunctionEnum.TablePart, part).FirstOrDefault());
        }

        /// <summary>
        /// Get specific table part style
        /// </summary>
        public static IPresentationStyle GetStyleForAgreggate(this AnalysisDocument an, AggregateTypeEnum type, TablePartEnum part)
        {
            // Looks for a rule that matches both the table part and the aggregate type exactly.
            var rule = an.Meta.Presentation.Default.StyleRules.Where(r =>
                GetConditionValue(r.Conditions, ConditionFunctionEnum.TablePart) == part &&
                GetConditionValue(r.Conditions, ConditionFunctionEnum.AggregateType) == type
                ).FirstOrDefault();
            // Only for SumsBoth on the Right or Bottom part is there a fallback, to the SumsRight
            // or SumsBottom rule. Example: no SumsBoth/Right rule leads to the SumsRight/Right
            // rule. Callers must make sure some rule exists, because reading rule.StyleID on a
            // null rule throws.
            if (rule == null)
                if (type == AggregateTypeEnum.SumsBoth)
                    if (part == TablePartEnum.Right) rule = an.Meta.Presentation.Default.StyleRules.Where(r => GetConditionValue(r.Conditions, ConditionFunctionEnum.TablePart) == part && GetConditionValue(r.Conditions, ConditionFunctionEnum.AggregateType) == AggregateTypeEnum.SumsRight).FirstOrDefault();
                    else if (part == TablePartEnum.Bottom) rule = an.Meta.Presentation.Default.StyleRules.Where(r => GetConditionValue(r.Conditions, ConditionFunctionEnum.TablePart) == part && GetConditionValue(r.Conditions, ConditionFunctionEnum.AggregateType) == AggregateTypeEnum.SumsBottom).FirstOrDefault();
            // Returns null when no style carries the rule's identification.
            var style = an.Meta.Presentation.Default.Styles.Where(s => rule.StyleID.Equals(s.Identification)).FirstOrDefault();
            return style;
        }

        #region styles for conditions

        /// <summary>
        /// Find style for certain condition(function) and required table part
        /// </summary>
        public static PresentationStyle GetStyleForConditionFoD(this PresentationStyles styles, List<IStyleRule> rules, ConditionFunctionEnum function, dynamic value)
        {
            // Null rules or styles give null; otherwise the first rule whose value for that single
            // condition function equals value decides the style.
            if (rules == null || styles == null) return null;
            else return GetStyleForRule(styles, GetRules(rules, new RuleCondition(function, value)).FirstOrDefault());
        }

        /// <summary>
        /// Find style for specific rule
        /// </summary>
        public static PresentationStyle GetStyleForRule(this PresentationStyles styles,  IStyleRule rule)
        {
            // Matches on the Key of the two identifications, unlike GetStylesForRules, which
            // compares the identifications directly; a match that is not a PresentationStyle comes
            // back as null.
            if (rule == null || styles == null) return null;
            else return styles.Where(style => rule.StyleID.Key == style.Identification.Key).FirstOrDefault() as PresentationStyle;
        }

        #endregion

        #region conditions

        /// <summary>
        /// Returns the value of the last condition with the given function, or null when there is
        /// none. Example: conditions TablePart=Data then TablePart=Measure give Measure. The result
        /// is dynamic, so each comparison made by callers is bound at run time.
        /// </summary>
        public static dynamic GetConditionValue(this List<ICondition> conditions, ConditionFunctionEnum conditionFunction)
        {
            var condition = conditions.Where(w => w.ConditionFunction == conditionFunction).ToList();
            if (condition.Count > 0) return condition.LastOrDefault().ConditionValue;
            else return null;
        }

        /// <summary>
        /// Although declared dynamic, the value returned is always the bool from Any.
        /// </summary>
        public static dynamic ContainsCondition(this List<ICondition> conditions, ConditionFunctionEnum conditionFunction)
        {
            return conditions.Any(w => w.ConditionFunction == conditionFunction);
        }

        /// <summary>
        /// Returns the first matching condition, whereas GetConditionValue reads the last, so the
        /// two can disagree when a function appears twice.
        /// </summary>
        public static ICondition GetCondition(this List<ICondition> conditions, ConditionFunctionEnum conditionFunction)
        {
            return conditions.Where(c => c.ConditionFunction == conditionFunction).FirstOrDefault();
        }

        /// <summary>
        /// Get rules that contain condition with specific function and value as condition
        /// </summary>
        public static List<IStyleRule> GetRules(this List<IStyleRule> rules, ConditionFunctionEnum function, dynamic value)
        {
            // Wraps the function and value in a RuleCondition so the single-condition overload
            // does the filtering.
            return GetRules(rules, new RuleCondition(function, value));

        }

        public static List<IStyleRule> GetRules(this List<IStyleRule> rules, ICondition condition)
        {
            // Both sides are dynamic, so the equality is resolved at run time from the actual
            // types; a rule lacking the function gives null and does not match a non-null value.
            return rules.Where(r => r.Conditions.GetConditionValue(condition.ConditionFunction) == (dynamic)condition.ConditionValue).ToList();
        }

        public static List<IStyleRule> GetRules(this List<IStyleRule> rules, List<ICondition> conditions)
        {
            // A rule must match every condition; an empty condition list matches every rule,
            // because TrueForAll on an empty list is true.
            return rules.Where(r => conditions.TrueForAll(c => r.Conditions.GetConditionValue(c.ConditionFunction) == (dynamic)c.ConditionValue)).ToList();
        }

        public static Boolean AnyRules(this List<IStyleRule> rules, List<ICondition> conditions)
        {
            // Same test as the list-based GetRules but stops at the first matching rule; with an
            // empty condition list the result is true whenever rules is non-empty.
            return rules.Any(r => conditions.TrueForAll(c => r.Conditions.GetConditionValue(c.ConditionFunction) == c.ConditionValue));
        }


        public static void SetCondition(this List<ICondition> conditions, ICondition copyFrom)
        {
            // Updates the existing condition in place, the first one when the function appears
            // more than once; otherwise appends a new RuleCondition, so later changes to copyFrom
            // itself do not reach the list.
            if (conditions.Any(c => c.ConditionFunction == copyFrom.ConditionFunction)) conditions.GetCondition(copyFrom.ConditionFunction).ConditionValue = copyFrom.ConditionValue;
            else conditions.Add(new RuleCondition(copyFrom.ConditionFunction, copyFrom.ConditionValue));
        }

        public static void SetCondition(this List<ICondition> conditions, ConditionFunctionEnum function, dynamic value)
        {
            // Builds a temporary condition and reuses the copying overload, so the list never
            // holds this temporary object.
            ICondition condition = new RuleCondition(function, value);
            conditions.SetCondition(condition);
        }

        #endregion

        /// <summary>
        /// Get a setting value from a list
        /// </summary>
        public static T GetSettingValue<T>(this IPresentationSettings settings, Type settingType, String key)
        {
            // An empty settings list gives default(T). Otherwise the first setting whose runtime
            // type is exactly settingType is used, so subclasses do not match, and at least one
            // such setting must exist, because GetValue is called on the FirstOrDefault result.
            if (settings.Count < 1) return default(T);
            else return settings.Where(s => s.GetType() == settingType).Cast<GenericConfiguration>().FirstOrDefault().GetValue<T>(key); ;
        }

        #region copying

        /// <summary>
        /// Copy rule
        /// </summary>
        /// <param name="copyFrom">Rule to copy</param>
        public static IStyleRule CopyRule(this IStyleRule copyFrom)
        {
            // Each condition is recreated, so editing the copy's condition list or values leaves
            // the source rule unchanged; Ordinal and StyleID are assigned directly.
            IStyleRule copyTo = new StyleRule();
            copyTo.Conditions = new List<ICondition>();
            copyTo.Ordinal = copyFrom.Ordinal;
            copyTo.StyleID=copyFrom.StyleID;
            foreach (ICondition condition in copyFrom.Conditions)
            {
                ICondition conditionCopy = new RuleCondition(condition.ConditionFunction, condition.ConditionValue);
                copyTo.Conditions.Add(conditionCopy);
            }
            return copyTo;
        }

        /// <summary>
        /// Copy position settings
        /// </summary>
        /// <param name="copyFrom">Position to copy from</param>
        /// <returns>Position copy</returns>
        public static PositionSettings CopyPosition(this PositionSettings copyFrom)
        {
            // Copies the listed position properties one by one; any PositionSettings property not
            // named here keeps its default in the copy.
            return new PositionSettings
            {
                Caption = copyFrom.Caption,
                ColumnSpan = copyFrom.ColumnSpan,
                DashboardID = copyFrom.DashboardID,
                DashboardIndex = copyFrom.DashboardIndex,
                GroupID = copyFrom.GroupID,
                GroupIndex = copyFrom.GroupIndex,
                GroupLag = copyFrom.GroupLag,
                GroupName = copyFrom.GroupName,
                PanelID = copyFrom.PanelID,
                PanelIndex = copyFrom.PanelIndex,
                PanelLag = copyFrom.PanelLag,
                RowSpan = copyFrom.RowSpan,
                SheetID = copyFrom.SheetID,
                SheetIndex = copyFrom.SheetIndex,
                StartingColumn = copyFrom.StartingColumn,
                StartingRow = copyFrom.StartingRow,
            };
        }

        /// <summary>
        /// Gets analysis that corresponds to the given values
        /// </summary>
        /// <param name="outerDocument">Project</param>
        /// <param name="groupName">Group name</param>
        /// <param name="panelName">Panel name</param>
        public static IAnalysisDocument GetDocumentByGroupAndPanelName(this AnalysisProject outerDocument, String groupName, String panelName)
        {
            // Matches the document's Name, not its Caption, together with its position's group
            // name; ordinal string comparison, first match or null.
            if (outerDocument.Count > 0)
                return outerDocument.Where(ad => ad.Position.GroupName == groupName && ad.Name == panelName).FirstOrDefault();
            else return null;
        }

        /// <summary>
        /// Get parameter with specified name
        /// </summary>
        /// <param name="ad">A document that contains parameter</param>
        /// <param name="parameterName">A name of parameter</param>
        public static MetaQueryParameter GetParameterByName(this AnalysisDocument ad, String parameterName)
        {
            // Exact, case-sensitive name match; returns the first parameter found or null.
            return ad.Meta.Settings.DocumentQuery.QueryParameters.Where(p => p.Name == parameterName).FirstOrDefault();
        }

        /// <summary>
        /// Get all parameter from a Document
        /// </summary>
        /// <param name="a">A document that contains parameters</param>
        public static List<MetaQueryParameter> GetAllParameters(this AnalysisDocument a)
        {
            // A new list is returned, so adding or removing entries does not change the document's
            // own collection, though its items are the same parameter objects.
            List<Meta.Document.MetaQueryParameter> parameters = new List<MetaQueryParameter>();
            parameters.AddRange(a.Meta.Settings.DocumentQuery.QueryParameters);
            return parameters;
        }

        /// <summary>
        /// Get all parameter from a Project
        /// </summary>
        /// <param name="a">A project that contains parameters</param>
        public static List<MetaQueryParameter> GetAllParameters(this AnalysisProject a)
        {
            // Concatenates the parameters of every document in project order; duplicates across
            // documents are kept.
            List<Meta.Document.MetaQueryParameter> parameters = new List<MetaQueryParameter>();
            foreach (AnalysisDocument panel in a)
            {
                parameters.AddRange(panel.Meta.Settings.DocumentQuery.QueryParameters);
            }
            return parameters;
        }

        /// <summary>
        /// Makes a ng query
        /// </summary>
        /// <param name="metaQuery">A metaquery to make from</param>
        /// <param name="metaCube">A metacube to make from</param>
        public static Query MakeQuery(MetaQuery metaQuery, MetaCube metaCube)
        {
            // Builds a Query from a stored query and cube description: its parameters are
            // translated, an MDX command object is chosen, and connection settings are made for
            // the cube.
            Query q = null;
            QueryParameters parameters = new QueryParameters();
            // A null parameter collection is allowed and leads to the non-parameterized branches
            // below.
            if (metaQuery.QueryParameters != null) foreach (MetaQueryParameter metaParameter in metaQuery.QueryParameters) parameters.Add(metaParameter.TranslateParameter());
            IMDX mdx;
            // The command type is chosen in this order: parameterized when any parameter exists,
            // generated when the command text is null or empty, otherwise plain command text.
            if (parameters.Count > 0)
            {
                foreach (QueryParameter p in parameters)
                {
                    // Both captions end up equal to DefaultValue. Example: default "2020" with
                    // current "2019" makes current and default caption "2020".
                    if (p.CurrentCaption != p.DefaultValue) p.CurrentCaption = (p.DefaultValue);
                    p.DefaultCaption = p.CurrentCaption;
                }
                mdx = new ParameterizedMdx(metaQuery.Command, parameters);
            }
            else if (string.IsNullOrEmpty(metaQuery.Command))
                mdx = new GeneratedMdx();
            else
                mdx = new SimpleMdx(metaQuery.Command);
            // Connection settings come only from the cube description; the query text plays no
            // part in choosing the provider.
            IConnectionData connectionData = MakeConnectionData(metaCube);
            return Query(connectionData, mdx);
        }

        /// <summary>
        /// Query a cube
        /// </summary>
        /// <param name="connectionData">Cube settings for query</param>
        /// <param name="mdx">A MDX command to execute</param>
        public static Query Query(IConnectionData connectionData, IMDX mdx)
        {
            Query q;
            // The connection is created through the factory under the connection data's caption.
            var connection = new Calrivex.Lib.Factory.ConnectionFactory().NewConnection(connectionData.Caption, connectionData);
            switch (connection.ConnectionType)
            {
                    
                // SOAP and any unlisted connection type both use the XMLA provider.
                case Calrivex.Meta.Document.ConnectionTypeEnum.SOAP: q = new Query(mdx, new XmlaDataProvider(connection)); break;
                // The direct cast throws if the factory returns a connection of another class for
                // this type.
                case Calrivex.Meta.Document.ConnectionTypeEnum.MicrosoftSqlClient: q = new Query(mdx, new MicrosoftSqlDataProvider((MicrosoftSqlConnection)connection)); break;
                default: q = new Query(mdx, new XmlaDataProvider(connection)); break;
            }
            return q;
        }

        public static IConnectionData MakeConnectionData(MetaCube metaCube)
        {
            // Chooses the settings class from the cube's connection type; for any type other than
            // SOAP or MicrosoftSqlClient a prefix on ServerName decides, so ServerName must be
            // non-null there.
            switch (metaCube.ConnectionType)
            {
                case ConnectionTypeEnum.SOAP:
                    // Copies the SOAP server, catalog, cube, URI, proxy, credentials, data source
                    // info and server type one by one from the cube description.
                    IConnectionData icd1 = new SoapConnectionData();
                    SoapConnectionData sqcd1 = (SoapConnectionData)icd1;
                    sqcd1.ServerName = metaCube.ServerName;
                    sqcd1.Catalog = metaCube.DataBaseName;
                    sqcd1.Cube = metaCube.CubeName;
                    sqcd1.Uri = metaCube.Uri;
                    sqcd1.Proxy = metaCube.Proxy;
                    sqcd1.Username = metaCube.Username;
                    sqcd1.Password = metaCube.Password;
                    sqcd1.DataSourceInfo = metaCube.DataSourceInfo;
                    sqcd1.ServerType = metaCube.ServerType;
                    return sqcd1;
                case ConnectionTypeEnum.MicrosoftSqlClient:
                    IConnectionData icd2 = new MicrosoftSqlConnectionData();
                    // ConnectionName becomes the Caption, which Query later passes to the
                    // connection factory, and the full connection string is carried in Location.
                    icd2.Caption = metaCube.ConnectionName;
                    icd2.Location = metaCube.ConnectionString;
                    ((MicrosoftSqlConnectionData)icd2).ServerType = metaCube.ServerType;
                    return icd2;
                default:
                    // The "ORACLE:" prefix is 7 characters, so srv is the rest of the name.
                    // Example: "ORACLE:Data Source=db1;" gives "Data Source=db1;", which must end
                    // in a semicolon for the appended "Initial catalog=" part to form a valid
                    // string.
                    if (metaCube.ServerName.StartsWith("ORACLE:"))
                    {
                        String srv = metaCube.ServerName.Substring(7, metaCube.ServerName.Length - 7);
                        IConnectionData icd = new OlapConnectionData();
                        OlapConnectionData ocd = (OlapConnectionData)icd;
                        // Server keeps the full name including the prefix; only
                        // ExplicitConnectionString uses the stripped remainder.
                        ocd.Server = metaCube.ServerName;
                        ocd.Database = metaCube.DataBaseName;
                        ocd.Cube = metaCube.CubeName;
                        ocd.ServerType = ServerTypeEnum.UseConnectionString;
                        // The user ID in the built string depends on whether the database name
                        // equals one fixed value.
                        if (ocd.Database == "FAA") ocd.ExplicitConnectionString = srv + "Initial catalog=" + ocd.Database + ";PWD=<password>;User ID=FAA";
                        else ocd.ExplicitConnectionString = srv + "Initial catalog=" + ocd.Database + ";PWD=<password>;User ID=olaptrain";
                        return ocd;
                    }
                    else if (metaCube.ServerName.StartsWith("ESSBASE:"))
                    {
                        // Strips the 8-character "ESSBASE:" prefix; the remainder is read as a
                        // semicolon-separated connection string.
                        String srv = metaCube.ServerName.Substring(8, metaCube.ServerName.Length - 8);
                        IConnectionData icd = new SoapConnectionData();
                        SoapConnectionData sqcd = (SoapConnectionData)icd;
                        sqcd.ServerName = srv;
                        sqcd.Catalog = metaCube.DataBaseName;
                        sqcd.Cube = metaCube.CubeName;
                        String uri = "";
                        String[] csArr = srv.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item in csArr)
                        {
                            if (item.ToUpper().StartsWith("DATA SOURCE"))
                            {
                                String[] dsArr = item.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (dsArr.Length == 2) uri = dsArr[1];
                                break;
                            }
                        }
                        sqcd.Uri = uri;
                        sqcd.Proxy = metaCube.Proxy;
                        // The user name for this branch is fixed and does not come from the cube
                        // description.
                        sqcd.Username = "admin";
                        sqcd.Password = "<password>";
                        String ds = "";
                        String[] csSArr = srv.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item in csSArr)
                        {
                            if (item.ToUpper().StartsWith("DATA SOURCE"))
                            {
                                String[] dsArr = item.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (dsArr.Length == 2)
                                {
                                    ds = dsArr[1];
                                    if (ds.ToUpper().StartsWith("HTTP://"))
                                    {
                                        ds = ds.Substring(7, ds.Length - 7);
                                    }
                                    else if (ds.ToUpper().StartsWith("HTTPS://"))
                                    {
                                        ds = ds.Substring(8, ds.Length - 8);
                                    }
                                }
                                break;
                            }

                        }
                        // ServerName is overwritten here with the stripped data source, replacing
                        // the full remainder set earlier, and the server type is forced to
                        // Hyperion.
                        sqcd.DataSourceInfo = "Provider=Essbase;Data Source=" + ds + ";";
                        sqcd.ServerName = ds;
                        sqcd.ServerType = ServerTypeEnum.Hyperion;
                        return sqcd;
                    }
                    else if (metaCube.ServerName.StartsWith("MONDRIAN:"))
                    {
                        // Strips the 9-character "MONDRIAN:" prefix; URI extraction works as in
                        // the ESSBASE branch, but the credentials come from the cube description.
                        String srv = metaCube.ServerName.Substring(9, metaCube.ServerName.Length - 9);
                        IConnectionData icd = new SoapConnectionData();
                        SoapConnectionData scd = (SoapConnectionData)icd;
                        scd.ServerName = srv;
                        scd.Catalog = metaCube.DataBaseName;
                        scd.Cube = metaCube.CubeName;
                        String uri = "";
                        String[] csArr = srv.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item in csArr)
                        {
                            if (item.ToUpper().StartsWith("DATA SOURCE"))
                            {
                                String[] dsArr = item.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (dsArr.Length == 2) uri = dsArr[1];
                                break;
                            }
                        }
                        scd.Uri = uri;
                        scd.Proxy = metaCube.Proxy;
                        scd.Username = metaCube.Username;
                        scd.Password = metaCube.Password;
                        // The data source info is built from the catalog name, for example catalog
                        // "Sales" gives "Provider=Mondrian;DataSource=MondrianSales;".
                        scd.DataSourceInfo = "Provider=Mondrian;DataSource=Mondrian" + scd.Catalog + ";";
                        scd.ServerType = ServerTypeEnum.Mondrian3;
                        return scd;
                    }
                    else
                        if (metaCube.ServerType == ServerTypeEnum.UseConnectionString)
                        {
                            // With no known prefix, UseConnectionString passes the cube's own
                            // connection string through as the explicit string.
                            IConnectionData icd = new OlapConnectionData();
                            OlapConnectionData ocd = (OlapConnectionData)icd;
                            ocd.ServerType = metaCube.ServerType;
                            ocd.Server = metaCube.ServerName;
                            ocd.Database = metaCube.DataBaseName;
                            ocd.Cube = metaCube.CubeName;
                            ocd.ExplicitConnectionString = metaCube.ConnectionString;
                            return ocd;
                        }
                        else
                        {
                            // Otherwise only server, database, cube and server type are set, and
                            // the connection is described by those fields alone.
                            IConnectionData icd = new OlapConnectionData();
                            OlapConnectionData ocd = (OlapConnectionData)icd;
                            ocd.Server = metaCube.ServerName;
                            ocd.Database = metaCube.DataBaseName;
                            ocd.Cube = metaCube.CubeName;
                            ocd.ServerType = metaCube.ServerType;
                            return ocd;
                        }

            }
        }

        /// <summary>
        /// Links parameters
        /// </summary>
        /// <param name="a">A analysis project that contains parameters</param>
        public static void LinkParameters(AnalysisProject a)
        {
            // Points each master parameter at the live parameter objects inside the project's
            // parameterized queries. Matches are collected first and SlaveParameters is rewritten
            // afterwards, because the first loop is still enumerating that list. Each master must
            // be a QueryParameter, or the cast yields null and the next line throws.
            if (a.LinkedParameters == null || a.LinkedParameters.Count == 0) return;
            Dictionary<QueryParameter, List<QueryParameter>> linkedParameters = new Dictionary<QueryParameter, List<QueryParameter>>();
            foreach (IParameter masterParameter in a.LinkedParameters)
            {
                QueryParameter masterQP = masterParameter as QueryParameter;
                masterQP.Parent = null;
                foreach (IParameter slaveParameter in masterQP.SlaveParameters)
                {
                    QueryParameter slaveQP = slaveParameter as QueryParameter;
                    foreach (AnalysisDocument ad in a)
                    {
                        // Documents whose command is not ParameterizedMdx are skipped, since only
                        // those hold query parameters.
                        if (!(ad.Query.QueryCommand is ParameterizedMdx)) continue;
                        QueryParameters qParams = ((ParameterizedMdx)(ad.Query.QueryCommand)).Parameters;
                        // Matching is by ID; a slave found in several documents is added once for
                        // each document.
                        QueryParameter slaveQPA = qParams.FirstOrDefault(x => x.ID == slaveQP.ID) as QueryParameter;
                        if (slaveQPA == null) continue;
                        if (linkedParameters.ContainsKey(masterQP)) linkedParameters[masterQP].Add(slaveQPA);
                        else linkedParameters.Add(masterQP, new List<QueryParameter> { slaveQPA });
                    }
                }
            }
            // Only masters with at least one match are rewritten; a master whose slaves were found
            // nowhere keeps its original SlaveParameters list.
            foreach (KeyValuePair<QueryParameter, List<QueryParameter>> pair in linkedParameters)
            {
                pair.Key.SlaveParameters.Clear();
                foreach (QueryParameter qp in pair.Value)
                {
                    QueryParameter t = qp;
                    // Parent is cleared on each linked slave before it is added, as was done for
                    // the master above.
                    t.Parent = null;
                    pair.Key.SlaveParameters.Add(t);
                }
            }
        }

        /// <summary>
        /// Returns parameter that has specified identification
        /// </summary>
        /// <param name="a">Document that contain parameter</param>
        /// <param name="id">Identification of parameter</param>
        public static MetaQueryParameter GetParameterByID(this AnalysisDocument a, IPID id)
        {
            // Returns the first parameter whose identification matches, or null.
            return a.Meta.Settings.DocumentQuery.QueryParameters.Where(p => p.Identification == id).FirstOrDefault();
        }

        /// <summary>
        /// Returns parameter that has specified identification
        /// </summary>
        /// <param name="a">Project that contains documents with parameters</param>
        /// <param name="id">Identification of parameter</param>
        public static MetaQueryParameter GetParameterByID(this AnalysisProject a, IPID id)
        {
            // The loop does not stop early, so when several documents hold the id, the match from
            // the last such document is returned; null if none.
            MetaQueryParameter mqp = null;
            foreach (AnalysisDocument ad in a)
                if (ad.Meta.Settings.DocumentQuery.QueryParameters.Any(p => p.Identification == id))
                    mqp = ad.Meta.Settings.DocumentQuery.QueryParameters.Where(p => p.Identification == id).FirstOrDefault();
            return mqp;
        }

        /// <summary>
        /// Translate MetaQueryParameter to QueryParameter
        /// </summary>
        public static QueryParameter TranslateParameter(this MetaQueryParameter metaParameter)
        {
            // Builds a new runtime parameter from the stored one, field by field.
            QueryParameter p = new QueryParameter();

            p.Name = metaParameter.Name;
            p.DefaultValue = metaParameter.DefaultValue;
            p.StartingPosition = metaParameter.StartingPosition;
            p.Type = metaParameter.Type;
            p.ItemType = metaParameter.ItemType;
            p.ExtendedLevelMember = metaParameter.AllowExtendedLevelMember;

            p.SubstitutionMode = metaParameter.SubstitutionMode;
            p.SubstitutionList = metaParameter.SubstitutionList;
            // A substitution object is always created, even when the substitution server,
            // database, cube and command are empty.
            p.MdxSubstitution = new MDXSubstitution(new OlapConnectionData(metaParameter.SubstitutionServer, metaParameter.SubstitutionDatabase, metaParameter.SubstitutionCube), metaParameter.SubstitutionMdxCommand);

            p.DefaultDisplayName = metaParameter.DefaultDisplayName;
            p.AllowedSelection = metaParameter.AllowedSelection;
            p.LinkedTo = metaParameter.ParentParameterName;

            p.SearchFunction = metaParameter.SearchFunction;
            p.Criteria = metaParameter.Criteria;
            p.Limit = metaParameter.Limit;
            p.AutoSearch = metaParameter.AutoSearch;
            p.AutoSelect = metaParameter.AutoSelect;
            p.AutoRun = metaParameter.AutoRun;
            // The current value starts equal to the default value.
            p.CurrentValue = p.DefaultValue;

            return p;
        }

        /// <summary>
        /// Translate QueryParameter to MetaQueryParameter
        /// </summary>
        public static KeyValuePair<String, String> TranslateParameter(this MetaQueryParameter metaParameter, QueryParameter parameter)
        {
            // Writes the runtime parameter back into the existing stored parameter in place, and
            // returns the pair (name, parent parameter name) used to record the link. CurrentValue
            // is not written back.
            metaParameter.Name = parameter.Name;
            metaParameter.DefaultValue = parameter.DefaultValue;
            metaParameter.StartingPosition = parameter.StartingPosition;
            metaParameter.Type = parameter.Type;
            metaParameter.ItemType = parameter.ItemType;
            metaParameter.AllowExtendedLevelMember = parameter.ExtendedLevelMember;

            metaParameter.SubstitutionMode = parameter.SubstitutionMode;
            metaParameter.SubstitutionList = parameter.SubstitutionList;
            // Substitution server, database and cube are updated only for OLAP or SOAP connection
            // data; for any other kind they keep their stored values, while the MDX command is
            // still copied.
            if (parameter.MdxSubstitution != null && parameter.MdxSubstitution.ConnectionData != null)
            {
                if (parameter.MdxSubstitution.ConnectionData is OlapConnectionData)
                {
                    metaParameter.SubstitutionServer = (parameter.MdxSubstitution.ConnectionData as OlapConnectionData).Server;
                    metaParameter.SubstitutionDatabase = (parameter.MdxSubstitution.ConnectionData as OlapConnectionData).Database;
                    metaParameter.SubstitutionCube = (parameter.MdxSubstitution.ConnectionData as OlapConnectionData).Cube;
                }
                else if (parameter.MdxSubstitution.ConnectionData is SoapConnectionData)
                {
                    metaParameter.SubstitutionServer = (parameter.MdxSubstitution.ConnectionData as SoapConnectionData).ServerName;
                    metaParameter.SubstitutionDatabase = (parameter.MdxSubstitution.ConnectionData as SoapConnectionData).Catalog;
                    metaParameter.SubstitutionCube = (parameter.MdxSubstitution.ConnectionData as SoapConnectionData).Cube;
                }
                metaParameter.SubstitutionMdxCommand = parameter.MdxSubstitution.MDX;
            }

            metaParameter.DefaultDisplayName = parameter.DefaultDisplayName;
            metaParameter.AllowedSelection = parameter.AllowedSelection;
            metaParameter.ParentParameterName = parameter.LinkedTo;

            metaParameter.SearchFunction = parameter.SearchFunction;
            metaParameter.Criteria = parameter.Criteria;
            metaParameter.Limit = parameter.Limit;
            metaParameter.AutoSearch = parameter.AutoSearch;
            metaParameter.AutoSelect = parameter.AutoSelect;
            metaParameter.AutoRun = parameter.AutoRun;

            KeyValuePair<String, String> linkRecord = new KeyValuePair<String, String>(metaParameter.Name, metaParameter.ParentParameterName);
            return linkRecord;
        }

        /// <summary>
        /// Returns parameter that has specified identification
        /// </summary>
        /// <param name="a">Document that contain parameter</param>
        /// <param name="id">Identification of parameter</param>
        public static MetaQueryParameter GetMetaParameterByID(this AnalysisDocument a, PID id)
        {
            // Returns a parameter only when exactly one has the id; zero or duplicate matches give
            // null.
            List<MetaQueryParameter> found = new List<MetaQueryParameter>();
            found = a.Meta.Settings.DocumentQuery.QueryParameters.Where(p => p.Identification == id).ToList();
            if (found.Count == 1) return found.FirstOrDefault();
            else return null;
        }

        /// <summary>
        /// Returns parameter that has specified identification
        /// </summary>
        /// <param name="a">Project that contains documents with parameters</param>
        /// <param name="id">Identification of parameter</param>
        public static MetaQueryParameter GetMetaParameterByID(this AnalysisProject a, PID id)
        {
            List<MetaQueryParameter> found = new List<MetaQueryParameter>();
            // Collects matches from every document, so the same id in two documents gives null,
            // unlike GetParameterByID, which then returns the last one.
            foreach (AnalysisDocument ad in a) found.AddRange(ad.Meta.Settings.DocumentQuery.QueryParameters.Where(p => p.Identification == id).ToList());
            if (found.Count == 1) return found.FirstOrDefault();
            else return null;
        }

        public static IPresentationStyle CopyStyle(this IPresentationStyle copyFrom)
        {
            IPresentationStyle copyTo;

            // The checks use 'is', so a subclass of one of these styles is copied as that base
            // class; any other style type gives null. The cast below throws if the style is not a
            // GenericConfiguration.
            if (copyFrom is BasicStyle) copyTo = new BasicStyle();
            else if (copyFrom is TablePartStyle) copyTo = new TablePartStyle();
            else if (copyFrom is ChartPartStyle) copyTo = new ChartPartStyle();
            else if (copyFrom is MiniGraphStyle) copyTo = new MiniGraphStyle();
            else return null;

            ((GenericConfiguration)copyFrom).CopyValues((GenericConfiguration)copyTo);

            return copyTo;
        }

        #endregion

        public static void PopulateMdxDesignElement(this MdxDesignElement mde)
        {
            // Copies parent, name, unique name and caption from the target OLAP element; a null
            // target leaves the element unchanged, and a target that is not an IOlapElement throws
            // at the cast.
            if (mde.Target != null)
            {
                mde.Parent = ((Calrivex.Lib.Olap.Core.IOlapElement)mde.Target).Parent;
                mde.Name = ((Calrivex.Lib.Olap.Core.IOlapElement)mde.Target).Name;
                mde.UniqueName = ((Calrivex.Lib.Olap.Core.IOlapElement)mde.Target).UniqueName;
                mde.Caption = ((Calrivex.Lib.Olap.Core.IOlapElement)mde.Target).Caption;
            }
        }

        public static void PopulateMdxStructure(this MdxStructure structure)
        {
            // Refreshes every element of all five parts of the structure; each of these
            // collections must be non-null.
            foreach (var mde in structure.Axis0) PopulateMdxDesignElement(mde);
            foreach (var mde in structure.Axis1) PopulateMdxDesignElement(mde);
            foreach (var mde in structure.From) PopulateMdxDesignElement(mde);
            foreach (var mde in structure.Where) PopulateMdxDesignElement(mde);
            foreach (var mde in structure.With) PopulateMdxDesignElement(mde);
        }

        #region PoulateMetaDefaults

        /// <summary>
        /// Fills missing configuration values first on the document settings, then on each
        /// presentation element's style rules, styles and settings.
        /// </summary>
        public static void PopulateMetaDefaults(this DocumentBase meta)
        {
            var cfg = meta.Settings;
            var presentation = meta.Presentation;
            meta.Settings.PoulateMetaGenericDefaults();
            foreach (PresentationElement element in presentation)
            {
                foreach (var cfg1 in element.StyleRules) PoulateMetaGenericDefaults(cfg1);
                foreach (var cfg1 in element.Styles) PoulateMetaGenericDefaults(cfg1);
                foreach (var cfg1 in element.Settings) PoulateMetaGenericDefaults(cfg1);
            }
        }

        /// <summary>
        /// Populates in properties of object nullable values that have id needed to open document properly especially in case of custom properties that has no values in XML
        /// </summary>
        /// <param name="cfg">IGenericConfiguration to populate</param>
        public static void PoulateMetaGenericDefaults(this IGenericConfiguration cfg)
        {
            // Walks the object's public instance properties and, for each one with no entry in
            // Values, fills it in. The indexer, named Item, is skipped because it cannot be read
            // without an index argument.
            Type t = cfg.GetType();
            PropertyInfo[] props = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var prop in props)
            {
                if (!cfg.Values.Any(kvp => kvp.Key == prop.Name) && prop.Name != "Item")
                {
                    // Nested configurations are handled by recursion; a nested property that is
                    // null or not a GenericConfiguration passes null down, and the recursive call
                    // then throws, since the try block below does not cover this path.
                    if (typeof(IGenericConfiguration).IsAssignableFrom(prop.PropertyType)) PoulateMetaGenericDefaults(prop.GetValue(cfg, null) as GenericConfiguration);
                    else
                        try
                        {
                            // Reads the property and writes the same value back through its
                            // setter. Failures are swallowed, for example a property with no
                            // public setter, where GetSetMethod returns null and the Invoke call
                            // throws.
                            var get = prop.GetGetMethod();
                            var set = prop.GetSetMethod();
                            set.Invoke(cfg, new object[] { get.Invoke(cfg, new object[] { }) });
                        }
                        catch
                        {
                        }

                }
            }
        }

        #endregion

    }
}
