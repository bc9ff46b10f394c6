/*
 * Builds MdxDesignElement objects whose Code, WithCode and Caption carry MDX text for
 * period-to-date calculated measures, ranking, non-empty filtering and drill-down, each tied to
 * the factory's InitiatorElement. Each private builder takes the same arguments (functionType,
 * setExpression, numericExpression, tupleElements, p, hierarchyUniquename), creates a new element
 * from functionType and InitiatorElement, and records p, tupleElements, numericExpression and
 * hierarchyUniquename in ExtendedProperties under fixed keys. The drill-down builders look up the
 * tuple element on the target hierarchy and splice its names into Descendants expressions. The
 * accumulation builders derive a calculated member name from the initiator measure and append that
 * measure's format string. GenerateAxisFunction and GenerateHierarchyFunction forward to
 * GenerateFunction with a tuple from GenerateTuple, and functionCaptionTuple builds readable tuple
 * text for captions.
 */
using System;
using System.Linq;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap;
namespace Calrivex.Lib.Factory
{
    /// <summary>
    /// Class to generate MDX commands
    /// As per PowerOlap capability
    /// This class is a new generation.
    /// We are leaving the inner generating unit from PowerOlap in favor of increase the performance.
    /// We will still use the entry point and the UI generate from PowerOlap
    /// </summary>
    /// <remarks>
    /// Initial state of this class is default to most of the other class.
    /// This class will instantiate additional factory, one for top bottom, one for excel supported formula and etc.
    /// Therefore, initialization of this factory will be incorporate the InitiatorElement.
    /// New MDX generation will be appended to ExpressionElements member that will constitute generated elements
    /// </remarks>

    public partial class MdxFactory
    {

        /// <summary>
        /// Generate function that will return Avg value of measure
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        /// <param name="tupleElements"></param>
        /// <param name="p"></param>
        /// <param name="hierarchyUniquename"></param>
        /// <returns></returns>
        private MdxDesignElement GenerateFunction_MeasureAccu_Avg(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            string strFunction = "Generate";
            // Every builder starts this way: a fresh element tied to functionType and
            // InitiatorElement, marked ResultSet by default, with its inputs stored in
            // ExtendedProperties under the keys value, numeric_set_tuple, numeric_expression and
            // hierarchy_un so the way the element was built can be read back from it later.
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement MdxDesignElement = new Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement(functionType, InitiatorElement);
            MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultSet;
            MdxDesignElement.ExtendedProperties.SetValue("value", p);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            MdxDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement desElement = null;
            string levelName = "";
            foreach (Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement de in tupleElements)
            {
                if (de.Hierarchy.UniqueName == hierarchyUniquename)
                {
                    desElement = de;
                    break;
                }
            }

            // initiatorUn loses its last character below, so it must be non-empty; an empty name
            // makes Substring(0, -1) throw ArgumentOutOfRangeException.
            string initiatorUn = InitiatorElement.UniqueName;
            // The double cast requires InitiatorElement to be an MdxDesignElement whose Target is
            // a Measure; any other target throws InvalidCastException before the switch runs. The
            // measure's CurrentFormat is reused so the calculated member is displayed like its
            // source measure.
            string currentFormat = ((Calrivex.Lib.Olap.Structure.Measure)((Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement)InitiatorElement).Target).CurrentFormat;

            // Every case overrides ResultType to ResultMember, because the result is one
            // calculated measure rather than a set. A functionType outside these eight cases
            // leaves UniqueName, Code and WithCode as the constructor set them, and the format
            // clause below is still appended to WithCode.
            switch (functionType)
            {
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueYTD:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    // The name is built by dropping the closing bracket and inserting a suffix
                    // inside it, so [Measures].[Sales] becomes [Measures].[Sales (Sum-YTD)] and
                    // the new member stays one bracketed identifier. This relies on the unique
                    // name ending with a bracket; otherwise its last real character is cut off.
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Sum-YTD)]";
                    // Code is only the member name, because a query refers to the calculated
                    // member by that name while its definition lives in WithCode.
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    // WithCode is the member definition for a WITH clause. For [Measures].[Sales]
                    // it holds MEMBER, the new name, AS, and the quoted formula Sum(Ytd(),
                    // [Measures].[Sales]) on separate lines. Ytd() with no argument takes the
                    // year-to-date range of the current time member, so the sum runs from the
                    // start of that year.
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nSum(Ytd(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Sum-YTD)";
                    break;
                // The MTD, QTD and WTD cases repeat the YTD pattern with Mtd(), Qtd() and Wtd(),
                // changing only the suffix and the period function.
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueMTD:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Sum-MTD)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nSum(Mtd(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Sum-MTD)";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueQTD:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Sum-QTD)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nSum(Qtd(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Sum-QTD)";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueWTD:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Sum-WTD)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nSum(Wtd(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Sum-WTD)";
                    break;

                // The Avg cases mirror the Sum cases but wrap the period set in Avg, giving the
                // mean of the measure over the period instead of its total; their suffixes
                // (Avg-YTD and so on) keep their names distinct from the Sum members built from
                // the same measure.
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueYTD:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Avg-YTD)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nAvg(Ytd(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Avg-YTD)";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueMTD:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Avg-MTD)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nAvg(Mtd(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Avg-MTD)";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueQTD:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Avg-QTD)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nAvg(Qtd(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Avg-QTD)";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueWTD:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Avg-WTD)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nAvg(Wtd(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Avg-WTD)";
                    break;

            }

            // The format clause is added only when the measure has a format. With currentFormat
            // #,##0 the definition ends with a comma line and FORMAT_STRING = '#,##0'; the format
            // text is placed between single quotes as it is.
            if (!string.IsNullOrEmpty(currentFormat))
                MdxDesignElement.WithCode = MdxDesignElement.WithCode + "\r\n,\r\nFORMAT_STRING = '" + currentFormat + "'";

            return MdxDesignElement;
        }

        /// <summary>
        /// If column isn't contains TD function applying on measure, applying ydoubleskip column
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        /// <param name="tupleElements"></param>
        /// <param name="p"></param>
        /// <param name="hierarchyUniquename"></param>
        /// <returns></returns>
        private MdxDesignElement GenerateFunction_MeasureLevelUp(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            string strFunction = "Generate";
            // Same setup as the period-to-date builder; only the two LevelUp cases below assign a
            // name, a formula and a caption.
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement MdxDesignElement = new Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement(functionType, InitiatorElement);
            MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultSet;
            MdxDesignElement.ExtendedProperties.SetValue("value", p);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            MdxDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement desElement = null;
            string levelName = "";
            foreach (Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement de in tupleElements)
            {
                if (de.Hierarchy.UniqueName == hierarchyUniquename)
                {
                    desElement = de;
                    break;
                }
            }

            string initiatorUn = InitiatorElement.UniqueName;
            string currentFormat = ((Calrivex.Lib.Olap.Structure.Measure)((Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement)InitiatorElement).Target).CurrentFormat;

            switch (functionType)
            {

                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueLevelUp:
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Sum-ALL)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    // PeriodsToDate() is called with no arguments, so the level and member it
                    // covers follow MDX's defaults for the current time context; the (Sum-ALL)
                    // suffix is inserted inside the closing bracket as in the period-to-date
                    // names.
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nSum(PeriodsToDate(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Sum-ALL)";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueLevelUp:
                    // Same as the Sum-ALL case with Avg in place of Sum, producing a member whose
                    // name ends in (Avg-ALL).
                    MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultMember;
                    MdxDesignElement.UniqueName = initiatorUn.Substring(0, initiatorUn.Length - 1) + " (Avg-ALL)]";
                    MdxDesignElement.Code = MdxDesignElement.UniqueName;
                    MdxDesignElement.WithCode = "MEMBER\r\n" + MdxDesignElement.UniqueName + "\r\nAS\r\n'\r\nAvg(PeriodsToDate(), " + InitiatorElement.UniqueName + ")\r\n'";
                    MdxDesignElement.Caption = InitiatorElement.Caption + " (Avg-ALL)";
                    break;

            }

            // As in the period-to-date builder, the measure's format string is appended only when
            // it is not null or empty.
            if (!string.IsNullOrEmpty(currentFormat))
                MdxDesignElement.WithCode = MdxDesignElement.WithCode + "\r\n,\r\nFORMAT_STRING = '" + currentFormat + "'";

            return MdxDesignElement;
        }

 
       
        /// <summary>
        /// Generate Function for Axis Column
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="axisElements"></param>
        /// <param name="axis"></param>
        /// <param name="tupleElements"></param>
        /// <param name="value"></param>
        /// <param name="orderExpression"></param>
        /// <param name="filterExpression"></param>
        /// <returns></returns>
        internal MdxDesignElement GenerateAxisFunction(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, IMdxDesignCollection axisElements, MdxDesignElement axis, IMdxDesignCollection tupleElements, object value, string orderExpression, string filterExpression)
        {

            // Passes the tuple that GenerateTuple builds from axisElements and tupleElements (with
            // false as its flag) to GenerateFunction, together with tupleElements itself. The last
            // three arguments are null, so no hierarchy name or function template reaches
            // GenerateFunction from an axis call.
            return GenerateFunction(functionType, axisElements, axis, GenerateTuple(axisElements, tupleElements, false), tupleElements, value, orderExpression, filterExpression, null, null, null);
        }

        /// <summary>
        /// Generate Function for Hierarchy folder
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="axisElements"></param>
        /// <param name="axis"></param>
        /// <param name="tupleElements"></param>
        /// <param name="value"></param>
        /// <param name="orderExpression"></param>
        /// <param name="filterExpression"></param>
        /// <returns></returns>
        private MdxDesignElement GenerateHierarchyFunction(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, IMdxDesignCollection axisElements, MdxDesignElement axis, IMdxDesignCollection tupleElements, object value, string orderExpression, string filterExpression, string hierarchyUniquename, MdxDesignElement functionTemplate = null, MdxDesignCollection SelectedElements = null)
        {
            // Differs from GenerateAxisFunction only in forwarding hierarchyUniquename and
            // functionTemplate to GenerateFunction; the final argument passed is null.
            return GenerateFunction(functionType, axisElements, axis, GenerateTuple(axisElements, tupleElements, false), tupleElements, value, orderExpression, filterExpression, hierarchyUniquename, functionTemplate, null);
        }

        /// <summary>
        /// Generate caption for tuple
        /// </summary>
        /// <param name="tupleElements"></param>
        /// <param name="numericExpression"></param>
        /// <param name="returnMeasures"></param>
        /// <returns></returns>
        private string functionCaptionTuple(IMdxDesignCollection tupleElements, MdxDesignElement numericExpression, bool returnMeasures)
        {
            // Builds a caption such as (2020, Sales) from the tuple elements' captions, joined by
            // a comma and a space. When returnMeasures is false, an element is skipped if its
            // hierarchy name starts with [Measures]; the test upper-cases both sides, so letter
            // case does not matter.
            string f = "";
            if (tupleElements.Count > 0)
            {
                f = "(";
                foreach (Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement i in tupleElements)
                {
                    if (returnMeasures || (!returnMeasures && !i.Hierarchy.UniqueName.ToUpper().StartsWith("[Measures]".ToUpper())))
                        f = f + (i.Caption + ", ");
                }
                // f is longer than two characters only if some caption was added, because each
                // added caption brings a trailing comma and space that is trimmed here. If every
                // element was skipped, f is still just the opening parenthesis and
                // numericExpression.Code fills it, giving ([Measures].[Sales]). An element with an
                // empty caption still counts, so a single such element yields ().
                if (f.Length > 2) f = f.Substring(0, f.Length - 2);
                else f += numericExpression.Code;
                f += ")";
            }
            else
            {
                // With no tuple elements the caption is numericExpression.Code alone, without
                // parentheses.
                f = numericExpression.Code;
            }

            return f;
        }


        /// <summary>
        /// Generate top, bottom, nth member
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        /// <param name="tupleElements"></param>
        /// <param name="p"></param>
        /// <param name="hierarchyUniquename"></param>
        /// <returns></returns>
        private MdxDesignElement GenerateFunction_TopBottom(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            string strFunction = "";
            // Maps the Axis, Hierarchy and Element variants of each option to one MDX function:
            // BestN to TopCount, BestInSum to TopSum, BestInPercent to TopPercent, and the Worst
            // variants to the matching Bottom functions. Any other functionType leaves strFunction
            // empty, so Code would begin with a bare separator before the parenthesis.
            switch (functionType)
            {
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.AxisBestN:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.HierarchyBestN:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementBestN:
                    strFunction = "TopCount";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.AxisBestInSum:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.HierarchyBestInSum:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementBestInSum:
                    strFunction = "TopSum";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.AxisBestInPercent:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.HierarchyBestInPercent:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementBestInPercent:
                    strFunction = "TopPercent";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.AxisWorstN:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.HierarchyWorstN:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementWorstN:
                    strFunction = "BottomCount";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.AxisWorstInSum:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.HierarchyWorstInSum:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementWorstInSum:
                    strFunction = "BottomSum";
                    break;
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.AxisWorstInPercent:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.HierarchyWorstInPercent:
                case Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ElementWorstInPercent:
                    strFunction = "BottomPercent";
                    break;
            }

            // The element is created after strFunction is chosen; its ResultType stays ResultSet
            // because all six ranking functions return sets.
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement MdxDesignElement = new Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement(functionType, InitiatorElement);
            MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultSet;
            MdxDesignElement.ExtendedProperties.SetValue("value", p);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            MdxDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);
            // Code holds strFunction followed by the set, p and the numeric expression in
            // parentheses, split by vbCrLf. For the set {[Product].[Category].Members}, p = 10 and
            // [Measures].[Sales] this gives TopCount({[Product].[Category].Members}, 10,
            // [Measures].[Sales]) across several lines. InvariantCulture writes a fractional p
            // such as 12.5 with a period whatever the machine's culture. p is used as given: a
            // count for the Count forms, a total to reach for the Sum forms, a percentage for the
            // Percent forms.
            MdxDesignElement.Code = string.Format(System.Globalization.CultureInfo.InvariantCulture, strFunction + vbCrLf +
                "(" + vbCrLf +
                "{0}" + vbCrLf +
                ", {1}, {2}" + vbCrLf +
                ")", setExpression.Code, p, numericExpression.Code);

            // returnMeasures is true here, so measure elements remain in the caption text.
            string caption = functionCaptionTuple(tupleElements, numericExpression, true);


            // The caption wraps the caption the new element already carries with the function
            // name, p and the tuple text, for example TopCount(X, 10, (2020, Sales)). Unlike Code,
            // p.ToString() here follows the current culture.
            MdxDesignElement.Caption = strFunction + "(" + MdxDesignElement.Caption + ", " + p.ToString() + ", " + caption + ")";



            return MdxDesignElement;
        }

        /// <summary>
        /// Function NonEmpty or Generate - Empty items which is not more important/eligible to be shown in Active dim (such as Axis column, Hierarchy folder)
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        /// <param name="tupleElements"></param>
        /// <param name="p"></param>
        /// <param name="hierarchyUniquename"></param>
        /// <returns></returns>
        private MdxDesignElement GenerateFunction_NonEmpty(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            string strFunction = "NonEmpty";
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement MdxDesignElement = new Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement(functionType, InitiatorElement);
            MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultSet;
            MdxDesignElement.ExtendedProperties.SetValue("value", p);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            MdxDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);
            // NonEmpty keeps the members of the set that have a non-empty value for the numeric
            // expression. p is recorded in ExtendedProperties only and does not appear in the
            // expression. No culture is given to string.Format, but neither argument is a number,
            // so the text does not depend on culture.
            MdxDesignElement.Code = string.Format(strFunction + vbCrLf +
                "(" + vbCrLf +
                "{0}" + vbCrLf +
                ", {1}" + vbCrLf +
                ")", setExpression.Code, numericExpression.Code);

            // Unlike the ranking builder, this caption starts from setExpression's caption rather
            // than from the new element's own caption.
            MdxDesignElement.Caption = strFunction + "(" + setExpression.Caption + ", " + functionCaptionTuple(tupleElements, numericExpression, true) + ")";

            return MdxDesignElement;
        }

        /// <summary>
        /// Drill Down one level member
        /// Designed for Hierarchy Folder, and Axis column when there is no prior selection in hierarchy for it
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        /// <param name="tupleElements"></param>
        /// <param name="p"></param>
        /// <param name="hierarchyUniquename"></param>
        /// <returns></returns>
        private MdxDesignElement GenerateFunction_DrillDownLevel(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            string strFunction = "Generate";
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement MdxDesignElement = new Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement(functionType, InitiatorElement);
            MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultSet;
            MdxDesignElement.ExtendedProperties.SetValue("value", p);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            MdxDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement desElement = null;
            string levelName = "";
            // Finds the first element of tupleElements on the target hierarchy; break keeps the
            // first match when several share it. The == comparison is ordinal and case-sensitive,
            // so a name that differs only in letter case does not match. If nothing matches,
            // desElement stays null and the fallback branch below is taken.
            foreach (Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement de in tupleElements)
            {
                if (de.Hierarchy.UniqueName == hierarchyUniquename)
                {
                    desElement = de;
                    break;
                }
            }

            if (desElement != null)
            {
                // For ElementFunctionDescendants the set is expanded directly, as Descendants(set,
                // X, SELF) where X is the matched element's unique name; the SELF flag keeps only
                // members at that level.
                if (functionType == MdxDesignElementTypeEnum.ElementFunctionDescendants)
                {
                    MdxDesignElement.Code = "Descendants(" + setExpression.Code + "," + desElement.UniqueName + ", SELF)";
                }
                else
                {
                    // Other types wrap the expansion in Generate: for each member of the set,
                    // Descendants of the whole hierarchy at the matched element is evaluated, and
                    // the results are combined into one set.
                    MdxDesignElement.Code = strFunction + vbCrLf +
                        "(" + vbCrLf +
                        setExpression.Code + vbCrLf +
                        "," + vbCrLf +
                        "Descendants" + vbCrLf +
                        "(" + vbCrLf +
                        hierarchyUniquename + vbCrLf +
                        "," + desElement.UniqueName + ", SELF" + vbCrLf +
                        ")" + vbCrLf +
                        ")";
                }

                // levelName feeds the DD caption built below.
                levelName = desElement.Name;

            }
            else
            {


                // Without a match, the literal words LevelUniqueName and LevelName are written
                // where the matched element's unique name and name would otherwise go.
                if (functionType == MdxDesignElementTypeEnum.ElementFunctionDescendants)
                {
                    MdxDesignElement.Code = "Descendants(" + setExpression.Code + ",LevelUniqueName, SELF)";
                }

                else
                {
                    MdxDesignElement.Code = strFunction + vbCrLf +
                        "(" + vbCrLf +
                        setExpression.Code + vbCrLf +
                        "," + vbCrLf +
                        "Descendants" + vbCrLf +
                        "(" + vbCrLf +
                        hierarchyUniquename + vbCrLf +
                        ",LevelUniqueName, SELF" + vbCrLf +
                        ")" + vbCrLf +
                        ")";


                }
                levelName = "LevelName";
            }
            //rule the caption of function DD
            if (functionType == MdxDesignElementTypeEnum.ElementFunctionDrillDownLevel)
                MdxDesignElement.Caption = "DD(" + MdxDesignElement.Caption + "," + levelName + ")";
            else if (functionType == MdxDesignElementTypeEnum.ElementFunctionDescendants)
                MdxDesignElement.Caption = "DD(" + MdxDesignElement.Caption + "," + levelName + ")";
            else
                MdxDesignElement.Caption = strFunction + "(" + MdxDesignElement.Caption + ")";

            return MdxDesignElement;
        }

        /// <summary>
        /// Drill Down member, same degree of hierarchy
        /// Designed for Hierarchy Folder, and Axis column when there is no prior selection in hierarchy for it
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        /// <param name="tupleElements"></param>
        /// <param name="p"></param>
        /// <param name="hierarchyUniquename"></param>
        /// <returns></returns>
        private MdxDesignElement GenerateFunction_DrillDownMember(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            string strFunction = "Hierarchize";
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement MdxDesignElement = new Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement(functionType, InitiatorElement);
            MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultSet;
            MdxDesignElement.ExtendedProperties.SetValue("value", p);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            MdxDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement desElement = null;
            string levelName = "";
            foreach (Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement de in tupleElements)
            {
                if (de.Hierarchy.UniqueName == hierarchyUniquename)
                {
                    desElement = de;
                    break;
                }
            }
            // Drills one member in place: Filter removes the matched element's parent from the
            // set, Descendants adds that parent's descendants at the matched element, and
            // Hierarchize sorts the combined set into hierarchy order. For
            // {[Geo].[Country].Members} with parent [Geo].[France], France's cities then sit where
            // France was among the countries. desElement.Parent must not be null, or reading its
            // Code throws.
            if (desElement != null)
            {
                MdxDesignElement.Code = strFunction + vbCrLf +
                    "(" + vbCrLf +
                    "{" + vbCrLf +
                        "Filter" + vbCrLf +
                        "(" + setExpression.Code + "," + vbCrLf +
                            "NOT " + hierarchyUniquename + ".CurrentMember IS " + desElement.Parent.Code + vbCrLf +
                        ")," + vbCrLf +
                        "Descendants" + vbCrLf +
                        "(" + vbCrLf +
                        (desElement.Parent.Code) + ", " + desElement.UniqueName + ", SELF" + vbCrLf +
                        ")" + vbCrLf +
                        "}" + vbCrLf +
                        ")";
                levelName = desElement.Name;
            }
            //rule the caption of function DD
            MdxDesignElement.Caption = strFunction + "(" + MdxDesignElement.Caption + ")";
            return MdxDesignElement;

        }

        /// <summary>
        /// Drill down set selected from context menu, pinpointed selected attribute to be drilled
        /// </summary>
        private MdxDesignElement GenerateFunction_DrillDownSet(Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            string strFunction = "Generate";
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement MdxDesignElement = new Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement(functionType, InitiatorElement);
            MdxDesignElement.ResultType = Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElementTypeEnum.ResultSet;
            MdxDesignElement.ExtendedProperties.SetValue("value", p);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            MdxDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            MdxDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);
            Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement desElement = null;
            string levelName = "";
            foreach (Calrivex.Lib.Olap.Mdx.Generator.MdxDesignElement de in tupleElements)
            {
                if (de.Hierarchy.UniqueName == hierarchyUniquename)
                {
                    desElement = de;
                    break;
                }
            }
            // Filter keeps only the matched element's parent from the set, and Descendants expands
            // it at the matched element with SELF, so the result holds just that parent's
            // descendants rather than the full set with one member drilled. For example,
            // {[Geo].[Country].Members} filtered to [Geo].[France] and descended to cities yields
            // only France's cities.
            if (desElement != null)
            {
                MdxDesignElement.Code = "Descendants" + vbCrLf +
                    "(" + vbCrLf +
                    "Filter" + vbCrLf +
                    "(" + setExpression.Code + ", " + vbCrLf +
                        hierarchyUniquename + ".CurrentMember IS " + desElement.Parent.Code + vbCrLf +
                    ")," + vbCrLf +
                    desElement.UniqueName + ", SELF" + vbCrLf +
                    ")";
                levelName = desElement.Name;
            }

            // As in the member drill-down, no match leaves Code as constructed while the caption
            // is still wrapped.
            MdxDesignElement.Caption = strFunction + "(" + MdxDesignElement.Caption + ")";

            return MdxDesignElement;

        }
    }
}
