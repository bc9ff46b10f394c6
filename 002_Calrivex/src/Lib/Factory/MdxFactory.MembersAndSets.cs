/*
 * Builds MdxDesignElement nodes that wrap the current InitiatorElement in MDX: member navigation
 * and ranges, Aggregate calculated members, named calculated members and sets, PeriodsToDate, and
 * Generate or Contribution placeholders. Each method creates a fresh element from the function
 * type and InitiatorElement, then fills ExtendedProperties, Code (the text used wherever the
 * element is referenced), WithCode (the WITH-clause definitions it needs), Caption and ResultType.
 * The member and set builders take their body from several selected elements, from a template
 * element's stored keys, or from the initiator alone, and write those keys back so the result can
 * itself serve as a template. formatAndSolveOrder supplies the optional FORMAT_STRING and
 * SOLVE_ORDER clauses. All methods but the Generate builder read InitiatorElement.Hierarchy and
 * Code, so these must be set first.
 */
#region Using Directives

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Schema;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.IO.Packaging;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib;
using System.Xml.Serialization;


using System.Windows.Forms.VisualStyles;


using System.Data.SqlClient;
using System.Data.OleDb;
using System.Reflection.Emit;


#endregion

namespace Calrivex.Lib.Factory
{
    #region "MdxFactory - class"    
    /// <summary>
    /// Mdx Factory Generator - Factory class for generating HandlerClass and MDX design elements based on Assignment Tasks.
    /// </summary>
    public partial class MdxFactory
    {   
        #region "Private Functions"

            #region "Mdx Commands"

            /// <summary>
            /// Generates the function_ generate.
            /// </summary>
            /// <param name="functionType">Type of the function.</param>
            /// <param name="setExpression">The set expression.</param>
            /// <param name="numericExpression">The numeric expression.</param>
            /// <param name="tupleElements">The tuple elements.</param>
            /// <param name="p">The p.</param>
            /// <param name="filterExpression">The filter expression.</param>
            /// <param name="hierarchyUniquename">The hierarchy uniquename.</param>
            /// <returns></returns>
            private MdxDesignElement GenerateFunction_Generate(MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string filterExpression, string hierarchyUniquename)
            {
                // Only AxisGenerate and AxisContribution set a caption; for any other type
                // functionCaption stays empty, so Code is empty and Caption starts with "(".
                string functionCaption = "";
                switch (functionType)
                {
                    case MdxDesignElementTypeEnum.AxisGenerate:
                        functionCaption = "Generate";
                        break;
                    case MdxDesignElementTypeEnum.AxisContribution:
                        functionCaption = "Contribution";
                        break;                
                };

                // The new element gets functionType and InitiatorElement; everything it carries
                // afterwards is written by the lines below.
                MdxDesignElement tmpDesignElement = new MdxDesignElement(functionType, InitiatorElement);
                
                tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                // These keys carry the same names that the Aggregate, CreateMember, CreateSet and
                // PeriodsToDate builders write, so code reading them can treat all these element
                // kinds alike.
                tmpDesignElement.ExtendedProperties.SetValue("value", p);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
                tmpDesignElement.ExtendedProperties.SetValue("filter_expression", filterExpression);

                // Code holds only the bare function name, for example "Generate"; string.Format
                // with no arguments returns the text unchanged as long as it contains no braces.
                tmpDesignElement.Code = string.Format(functionCaption);
                // Wraps the Caption the new element already holds after construction, for example
                // "Contribution(" + that caption + ")".
                tmpDesignElement.Caption = functionCaption + "(" + tmpDesignElement.Caption + ")";
                tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                return tmpDesignElement;
            }
            
            /// <summary>
            /// Generates the function_ member.
            /// </summary>
            /// <param name="functionType">Type of the function.</param>
            /// <returns></returns>
            internal MdxDesignElement GenerateFunction_Member(MdxDesignElementTypeEnum functionType)
            {
                // member functions
                string functionNamePrefix = "";
                // The prefix and suffix are placed around InitiatorElement.Code to form the new
                // Code; caption, when set by a case, replaces the default caption.
                string functionNameSufix = "";
                string caption = "";

                // The element is created before the switch so each case can set its ResultType
                // directly.
                MdxDesignElement tmpDesignElement = new MdxDesignElement(functionType, InitiatorElement);

                // Navigation to a single member (NextMember, PrevMember, FirstChild, LastChild,
                // FirstSibling, LastSibling) yields ResultMember; Children, Parent, Ascendants and
                // both ranges yield ResultSet. A type not listed leaves both strings empty, so
                // Code equals the initiator's Code and ResultType keeps its constructed value.
                switch (functionType)
                {
                    case MdxDesignElementTypeEnum.ElementFunctionNext:
                        functionNameSufix = ".NextMember";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                        break;
                    case MdxDesignElementTypeEnum.ElementFunctionPrev:
                        functionNameSufix = ".PrevMember";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                        break;
                    case MdxDesignElementTypeEnum.ElementFunctionFirstChild:
                        functionNameSufix = ".FirstChild";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                        break;
                    case MdxDesignElementTypeEnum.ElementFunctionLastChild:
                        functionNameSufix = ".LastChild";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                        break;
                    case MdxDesignElementTypeEnum.ElementFunctionFirstSibling:
                        functionNameSufix = ".FirstSibling";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                        break;
                    case MdxDesignElementTypeEnum.ElementFunctionLastSibling:
                        functionNameSufix = ".LastSibling";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                        break;
                    case MdxDesignElementTypeEnum.ElementFunctionChildren:
                        functionNameSufix = ".Children";
                       
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                        break;
                    case MdxDesignElementTypeEnum.ElementFunctionParent:
                        functionNameSufix = ".Parent";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                        break;
                    // The caption is set explicitly so the Order(..., 0, ASC) wrapper does not
                    // show in the displayed name.
                    case MdxDesignElementTypeEnum.ElementFunctionAscendants:       // Order(Ascendants([H_SHOP].[S13]), 0, ASC)   
                        functionNamePrefix = @"Order(Ascendants(";
                        functionNameSufix = "), 0, ASC)";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                        caption = "Ascendants(" + InitiatorElement.Caption + ")";
                        break;
                    
                    // range 
                    case MdxDesignElementTypeEnum.ElementFunctionRangeFromLeft:
                        // An MDX range with null as its first endpoint starts at the first member
                        // of the level. For example, Code [Time].[2020] becomes "{null :
                        // [Time].[2020]}" with caption ">>> : " plus the initiator caption.
                        functionNamePrefix = "{null : ";
                        functionNameSufix = "}";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                        caption = ">>> : " + InitiatorElement.Caption;
                        break;
                    // The mirror case: null as the second endpoint runs the range to the last
                    // member of the level, for example "{[Time].[2020] : null}", captioned with
                    // "<<<" after the initiator caption.
                    case MdxDesignElementTypeEnum.ElementFunctionRangeFromRight:
                        functionNamePrefix = "{";
                        functionNameSufix = " : null}";
                        
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                        caption = InitiatorElement.Caption + " : <<<";
                        break;                    
                };

                // Records the initiator's hierarchy and links the result back to its source
                // through Target.
                tmpDesignElement.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);               
                tmpDesignElement.Target = InitiatorElement;
                // The new Code embeds the initiator's Code, so the WITH text returned by
                // CheckForInitiatorWithSyntax is kept for whatever definitions that Code refers
                // to.
                tmpDesignElement.WithCode = CheckForInitiatorWithSyntax();
                tmpDesignElement.Code = functionNamePrefix + InitiatorElement.Code + functionNameSufix;
                // Without an override, the caption is the initiator caption plus the suffix, for
                // example "Store A" becomes "Store A.FirstChild".
                if (string.IsNullOrEmpty(caption))
                {
                    tmpDesignElement.Caption = InitiatorElement.Caption + functionNameSufix;
                }
                else
                {
                    tmpDesignElement.Caption = caption;
                }

                return tmpDesignElement;
            }

            /// <summary>
            /// Generates the function_ aggregate.
            /// </summary>
            /// <param name="functionType">Type of the function.</param>
            /// <returns></returns>
            internal MdxDesignElement GenerateFunction_Aggregate(MdxDesignElementTypeEnum functionType)
            {
                // The value, tuple collection and numeric expression are zero or empty
                // placeholders, so the keys that Generate and PeriodsToDate fill with real data
                // are present here as well.
                MdxDesignElement tmpDesignElement = new MdxDesignElement(functionType, InitiatorElement);
                MdxDesignCollection tmpTupleCol = new MdxDesignCollection();
                MdxDesignElement tmpNumExpression = new MdxDesignElement();
                decimal tmpCaoTest = 0;
                tmpDesignElement.ExtendedProperties.SetValue("value", tmpCaoTest);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tmpTupleCol);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_expression", tmpNumExpression);
                tmpDesignElement.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);
                tmpDesignElement.Target = InitiatorElement;

                MdxDesignElement tmpInitElem;
                // The cast assumes InitiatorElement is an MdxDesignElement; it is used only to
                // read its Type below.
                tmpInitElem = (MdxDesignElement)InitiatorElement;
                string strForProj = "";
                // The aggregated set needs braces. Code that is already trimmed-braced is reused
                // as is; otherwise, for example, [H].[A] becomes "{", [H].[A] and "}" on separate
                // lines joined with vbCrLf.
                if (InitiatorElement.Code.Trim().StartsWith("{") && InitiatorElement.Code.Trim().EndsWith("}"))
                    strForProj = InitiatorElement.Code;
                else
                    strForProj = "{" + vbCrLf +
                        InitiatorElement.Code + vbCrLf +
                        "}";
                
                // Dimensions and PeriodsToDate or LastPeriods results name the calculated member
                // after the caption alone; other initiators get an "Agg " prefix. For hierarchy
                // [Time].[Cal] and caption Q1, Code is [Time].[Cal].[Q1] or [Time].[Cal].[Agg Q1].
                if (tmpInitElem.Type == MdxDesignElementTypeEnum.CubeDimension || tmpInitElem.Type == MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate || tmpInitElem.Type == MdxDesignElementTypeEnum.ElementFunctionLastPeriods)
                {
                    tmpDesignElement.Code = InitiatorElement.Hierarchy.UniqueName + ".[" + InitiatorElement.Caption + "]";
                    tmpDesignElement.WithCode = CheckForInitiatorWithSyntax();
                    // The name passed to CreateWithMemberMDX matches the bracketed name in Code,
                    // so the reference in Code resolves to the member defined in WithCode; the
                    // definition is appended after the initiator's own WITH text.
                    tmpDesignElement.WithCode = tmpDesignElement.WithCode + CreateWithMemberMDX(InitiatorElement.Caption, InitiatorElement.Hierarchy.UniqueName, strForProj, "AGGREGATE","");
                    tmpDesignElement.Caption = "Aggregate(" + InitiatorElement.Caption + ")";
                }
                else
                {
                    // Same layout as the branch above, but the "Agg " prefix must appear both in
                    // Code and in the name given to CreateWithMemberMDX.
                    tmpDesignElement.Code = InitiatorElement.Hierarchy.UniqueName + ".[Agg " + InitiatorElement.Caption + "]";
                    tmpDesignElement.WithCode = CheckForInitiatorWithSyntax();
                    tmpDesignElement.WithCode = tmpDesignElement.WithCode + CreateWithMemberMDX("Agg " + InitiatorElement.Caption, InitiatorElement.Hierarchy.UniqueName, strForProj, "AGGREGATE","");
                    tmpDesignElement.Caption = "Aggregate(" + InitiatorElement.Caption + ")";
                }
                // UniqueName is kept equal to Code, the reference to the calculated member.
                tmpDesignElement.UniqueName = tmpDesignElement.Code;

                // An aggregate of a set is one calculated member, so the result is a member, not a
                // set.
                tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                return tmpDesignElement;
            }

            /// <summary>
            /// Formats the and solve order.
            /// </summary>
            /// <param name="functionTemplate">The function template.</param>
            /// <returns></returns>
            internal string formatAndSolveOrder(MdxDesignElement functionTemplate)
            {
                // Returns the optional clauses appended after a WITH MEMBER expression, or an
                // empty string for a null template. Each clause begins with a line break, a comma
                // and another line break, so it can follow the expression directly.
                string MemberFormatSolve = "";
                if (functionTemplate == null)
                    return MemberFormatSolve;                
                // The format string is placed between single quotes exactly as stored in
                // member_format_string.
                if (!string.IsNullOrEmpty(functionTemplate.ExtendedProperties.GetValue<string>("member_format_string")))
                {
                    MemberFormatSolve = "\r\n,\r\nFORMAT_STRING = '" + functionTemplate.ExtendedProperties.GetValue<string>("member_format_string") + "'";
                }
                // An empty solve order or the text "-1" adds no SOLVE_ORDER clause. With format
                // "#,0" and solve order "10" the result is "\r\n,\r\nFORMAT_STRING =
                // '#,0'\r\n,\r\nSOLVE_ORDER = 10".
                if (!string.IsNullOrEmpty(functionTemplate.ExtendedProperties.GetValue<string>("member_solve_order")) && !(functionTemplate.ExtendedProperties.GetValue<string>("member_solve_order") == "-1"))
                {
                    MemberFormatSolve += "\r\n,\r\nSOLVE_ORDER = " + functionTemplate.ExtendedProperties.GetValue<string>("member_solve_order");
                }
                return MemberFormatSolve;
            }

            /// <summary>
            /// Generates the function_ create member.
            /// </summary>
            /// <param name="functionType">Type of the function.</param>
            /// <param name="functionTemplate">The function template.</param>
            /// <param name="SelectedElements">The selected elements.</param>
            /// <param name="operatorBetweenMembers">The operator between members.</param>
            /// <returns></returns>
            internal MdxDesignElement GenerateFunction_CreateMember(MdxDesignElementTypeEnum functionType, MdxDesignElement functionTemplate, MdxDesignCollection SelectedElements, string operatorBetweenMembers)
            {
                
                // Same placeholder keys as in GenerateFunction_Aggregate; the member name and body
                // are decided below from the template, the selection or the initiator.
                MdxDesignElement tmpDesignElement = new MdxDesignElement(functionType, InitiatorElement);
                MdxDesignCollection tmpTupleCol = new MdxDesignCollection();
                MdxDesignElement tmpNumExpression = new MdxDesignElement();
                decimal tmpCaoTest = 0;
                string tmpSolveOrder = "";
                tmpDesignElement.ExtendedProperties.SetValue("value", tmpCaoTest);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tmpTupleCol);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_expression", tmpNumExpression);
                tmpDesignElement.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);
                tmpDesignElement.Target = InitiatorElement;

                MdxDesignElement tmpInitElem;
                tmpInitElem = (MdxDesignElement)InitiatorElement;
                string strForProj = "";
                string strName = "";
                string strFilter = "";

                // Default body: the initiator's Code, wrapped in braces on separate lines unless
                // it is already braced. The selection and template paths below replace it.
                if (InitiatorElement.Code.Trim().StartsWith("{") && InitiatorElement.Code.Trim().EndsWith("}"))
                    strForProj = InitiatorElement.Code;
                else
                    strForProj = "{" + vbCrLf +
                        InitiatorElement.Code + vbCrLf +
                        "}";


                // A template with member_UNname fixes the member's name: Code becomes the
                // hierarchy unique name plus "." plus that text. Both keys are copied onto the
                // result so it can later be passed back as a template.
                if (functionTemplate != null && !string.IsNullOrEmpty(functionTemplate.ExtendedProperties.GetValue<string>("member_UNname")))
                {
                    tmpDesignElement.Code = InitiatorElement.Hierarchy.UniqueName + "." + functionTemplate.ExtendedProperties.GetValue<string>("member_UNname");
                    strName = functionTemplate.ExtendedProperties.GetValue<string>("member_name");

                    tmpDesignElement.ExtendedProperties.SetValue("member_UNname", functionTemplate.ExtendedProperties.GetValue<string>("member_UNname"));
                    tmpDesignElement.ExtendedProperties.SetValue("member_name", functionTemplate.ExtendedProperties.GetValue<string>("member_name"));
                }
                else
                {
                    // nema templejta
                    if (tmpInitElem.Type == MdxDesignElementTypeEnum.CubeDimension || tmpInitElem.Type == MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate || tmpInitElem.Type == MdxDesignElementTypeEnum.ElementFunctionLastPeriods)
                    {
                        // Both branches give hierarchy unique name plus ".[" + caption + "]", and
                        // the member is named after the initiator's caption.
                        tmpDesignElement.Code = InitiatorElement.Hierarchy.UniqueName + ".[" + InitiatorElement.Caption + "]";
                    }
                    else
                        tmpDesignElement.Code = InitiatorElement.Hierarchy.UniqueName + ".[" + InitiatorElement.Caption + "]";
                    strName = InitiatorElement.Caption;
                }
                
                string tmpAllElements = "";
                string MultipleWithCode = "";

                // Only a selection of two or more elements is combined; null, empty or single
                // selections take the template or initiator path in the else branch.
                if (SelectedElements != null && SelectedElements.Count > 1)
                {
                    // uzmi u obzir selektovane
                    if (operatorBetweenMembers == "aggregate")
                    {                        
                        foreach (MdxDesignElement td in SelectedElements)
                        {
                            tmpInitElem = td;
                            // Each piece starts with a two-character separator; Substring(2, ...)
                            // below strips the one in front of the first element.
                            tmpAllElements += ", " + tmpInitElem.Code + vbCrLf;
                            
                            // extract WithCode from selected element so we can add it to the WithCode from Target element

                            if (!string.IsNullOrEmpty(tmpInitElem.WithCode) && tmpInitElem.WithCode.Length > 0)
                            {
                                // Each selected element's own WITH text is gathered, each piece
                                // preceded by a comma and a line break, so the new member's
                                // definition has every definition the selected Codes depend on.
                                MultipleWithCode = MultipleWithCode + "," + vbCrLf + tmpInitElem.WithCode + vbCrLf;
                            }
                        }
                        tmpAllElements = "{" + vbCrLf + tmpAllElements.Substring(2, tmpAllElements.Length - 2) + "}";
                        strForProj = tmpAllElements;
                    }
                    else if (operatorBetweenMembers == "minus")
                    {
                        // "minus" builds A - B - C: the first element loses its "- " prefix
                        // through Substring(2), and the result is wrapped in parentheses.
                        foreach (MdxDesignElement td in SelectedElements)
                        {
                            tmpInitElem = td;
                            tmpAllElements += "- " + tmpInitElem.Code + vbCrLf;

                            // extract WithCode from selected element so we can add it to the WithCode from Target element

                            if (!string.IsNullOrEmpty(tmpInitElem.WithCode) && tmpInitElem.WithCode.Length > 0)
                            {
                                MultipleWithCode = MultipleWithCode + "," + vbCrLf + tmpInitElem.WithCode + vbCrLf;
                            }

                        }
                        tmpAllElements = "(" + vbCrLf + tmpAllElements.Substring(2, tmpAllElements.Length - 2) + ")";
                        strForProj = tmpAllElements;
                    }
                    else if (operatorBetweenMembers == "plus")
                    {
                        // "plus" works like "minus". For A and B, "+ A" and "+ B" lines become "("
                        // + line break + "A" + line break + "+ B" + line break + ")".
                        foreach (MdxDesignElement td in SelectedElements)
                        {
                            tmpInitElem = td;
                            tmpAllElements += "+ " + tmpInitElem.Code + vbCrLf;

                            // extract WithCode from selected element so we can add it to the WithCode from Target element

                            if (!string.IsNullOrEmpty(tmpInitElem.WithCode) && tmpInitElem.WithCode.Length > 0)
                            {
                                MultipleWithCode = MultipleWithCode + "," + vbCrLf + tmpInitElem.WithCode + vbCrLf;
                            }

                        }
                        tmpAllElements = "(" + vbCrLf + tmpAllElements.Substring(2, tmpAllElements.Length - 2) + ")";
                        strForProj = tmpAllElements;
                    }
                    else if (operatorBetweenMembers == "zarez")
                    {
                        foreach (MdxDesignElement td in SelectedElements)
                        {
                            tmpInitElem = td;
                            tmpAllElements += ", " + tmpInitElem.Code + vbCrLf;

                            // extract WithCode from selected element so we can add it to the WithCode from Target element

                            if (!string.IsNullOrEmpty(tmpInitElem.WithCode) && tmpInitElem.WithCode.Length > 0)
                            {
                                MultipleWithCode = MultipleWithCode + "," + vbCrLf + tmpInitElem.WithCode + vbCrLf;
                            }

                        }
                        tmpAllElements = "(" + vbCrLf + tmpAllElements.Substring(2, tmpAllElements.Length - 2) + ")";
                        strForProj = tmpAllElements;
                    }

                    // Drops the first three characters, which with a two-character vbCrLf are the
                    // leading comma and line break. One definition D: ",\r\nD\r\n" (length 6)
                    // becomes "D\r\n". Text of four characters or fewer is kept as is.
                    if (MultipleWithCode.Length > 4)
                        MultipleWithCode = MultipleWithCode.Substring(3, MultipleWithCode.Length - 3);
                    // In this path WithCode comes only from the selected elements' definitions.
                    // The selection is stored so a later call using the result as template can
                    // rebuild the same WITH text.
                    strFilter = MultipleWithCode;
                    tmpDesignElement.ExtendedProperties.SetValue("selected_elements", SelectedElements);

                }
                else
                {
                    // ne uzimaj u obzir selektovane
                    if (functionTemplate != null && functionTemplate.ExtendedProperties != null && functionTemplate.ExtendedProperties.GetValue<MdxDesignCollection>("selected_elements") != null && functionTemplate.ExtendedProperties.GetValue<MdxDesignCollection>("selected_elements").Count > 0 || functionTemplate != null && functionTemplate.ExtendedProperties != null)
                    {
                        // The body is the template's stored expression, not the initiator's Code.
                        strForProj = functionTemplate.ExtendedProperties.GetValue<string>("with_code_without_declaration");
                        tmpDesignElement.UniqueName = tmpDesignElement.Code;
                        // When the template recorded a selection, that selection's WITH texts are
                        // merged into WithCode; otherwise the initiator's WITH text is used.
                        if (functionTemplate.ExtendedProperties.GetValue<MdxDesignCollection>("selected_elements") != null)
                        {
                            // ovde ih sve spoji u jedan

                            
                            string MultipleWithCodeInit = "";
                            // The new collection is replaced at once by the template's stored one.
                            SelectedElements = new MdxDesignCollection();
                            SelectedElements = functionTemplate.ExtendedProperties.GetValue<MdxDesignCollection>("selected_elements");
                            foreach (MdxDesignElement td in SelectedElements)
                            {
                                tmpInitElem = td;
                                
                                // extract WithCode from selected element so we can add it to the WithCode from Target element

                                if (!string.IsNullOrEmpty(tmpInitElem.WithCode) && tmpInitElem.WithCode.Length > 0)
                                {
                                    MultipleWithCodeInit = MultipleWithCodeInit + vbCrLf + tmpInitElem.WithCode + vbCrLf;
                                }

                            }

                            // Drops the first two characters, the leading line break. One
                            // definition D: "\r\nD\r\n" (length 5) becomes "D\r\n".
                            if (MultipleWithCodeInit.Length > 4)
                                MultipleWithCodeInit = MultipleWithCodeInit.Substring(2, MultipleWithCodeInit.Length - 2);
                            tmpDesignElement.WithCode = MultipleWithCodeInit;

                            tmpDesignElement.ExtendedProperties.SetValue("selected_elements", SelectedElements);
                        }
                        else
                        {
                            tmpDesignElement.WithCode = CheckForInitiatorWithSyntax();
                        }

                        // Storing the body, format string and solve order again lets the result
                        // serve as a template in turn.
                        tmpDesignElement.ExtendedProperties.SetValue("with_code_without_declaration", strForProj);
                        tmpSolveOrder = formatAndSolveOrder(functionTemplate);
                        if (!string.IsNullOrEmpty(functionTemplate.ExtendedProperties.GetValue<string>("member_format_string")))
                        {
                            tmpDesignElement.ExtendedProperties.SetValue("member_format_string", functionTemplate.ExtendedProperties.GetValue<string>("member_format_string"));
                        }
                        if (!string.IsNullOrEmpty(functionTemplate.ExtendedProperties.GetValue<string>("member_solve_order")))
                        {
                            tmpDesignElement.ExtendedProperties.SetValue("member_solve_order", functionTemplate.ExtendedProperties.GetValue<string>("member_solve_order"));
                        }
                        // The definition is rebuilt with an empty operator and the template's
                        // FORMAT_STRING and SOLVE_ORDER text, then appended after the merged WITH
                        // text.
                        tmpDesignElement.WithCode = tmpDesignElement.WithCode + CreateWithMemberMDX(strName, InitiatorElement.Hierarchy.UniqueName, strForProj, "", tmpSolveOrder);
                        tmpDesignElement.Caption = "Member(" + strName + ")";
                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                        return tmpDesignElement;
                    }

                    // No multi-selection and no template: only the initiator's WITH text precedes
                    // the new definition.
                    strFilter = CheckForInitiatorWithSyntax();
                }

                tmpDesignElement.UniqueName = tmpDesignElement.Code;
                tmpDesignElement.WithCode = strFilter;
                // The body without its declaration is stored under the key that the template path
                // at the top of this else branch reads, so a later call can reuse it.
                tmpDesignElement.ExtendedProperties.SetValue("with_code_without_declaration", CreateWithMemberMDXwithoutDeclaration(strName, InitiatorElement.Hierarchy.UniqueName, strForProj, operatorBetweenMembers));
                // With a null template formatAndSolveOrder returns an empty string, so the
                // definition gets no extra clauses.
                tmpSolveOrder = formatAndSolveOrder(functionTemplate);
                // The member definition, built with the chosen operator and clauses, is appended
                // after the WITH text gathered above.
                tmpDesignElement.WithCode = tmpDesignElement.WithCode + CreateWithMemberMDX(strName, InitiatorElement.Hierarchy.UniqueName, strForProj, operatorBetweenMembers, tmpSolveOrder);
                tmpDesignElement.Caption = "Member(" + strName + ")";

                tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                return tmpDesignElement;
            }
            
            /// <summary>
            /// Generates the function_ create set.
            /// </summary>
            /// <param name="functionType">Type of the function.</param>
            /// <param name="functionTemplate">The function template.</param>
            /// <param name="SelectedElements">The selected elements.</param>
            /// <returns></returns>
            internal MdxDesignElement GenerateFunction_CreateSet(MdxDesignElementTypeEnum functionType, MdxDesignElement functionTemplate, MdxDesignCollection SelectedElements)
            {
                // Same placeholder keys as the member builder; a named set is built the same way,
                // but with "SET" instead of an operator and without format or solve order clauses.
                MdxDesignElement tmpDesignElement = new MdxDesignElement(functionType, InitiatorElement);
                MdxDesignCollection tmpTupleCol = new MdxDesignCollection();
                MdxDesignElement tmpNumExpression = new MdxDesignElement();
                decimal tmpCaoTest = 0;
                tmpDesignElement.ExtendedProperties.SetValue("value", tmpCaoTest);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tmpTupleCol);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_expression", tmpNumExpression);
                tmpDesignElement.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);
                tmpDesignElement.Target = InitiatorElement;

                MdxDesignElement tmpInitElem;
                tmpInitElem = (MdxDesignElement)InitiatorElement;
                string strForProj = "";
                string strName = "";
                string strFilter = "";

                // The default body is the initiator's Code, wrapped in braces unless it is already
                // braced.
                if (InitiatorElement.Code.Trim().StartsWith("{") && InitiatorElement.Code.Trim().EndsWith("}"))
                    strForProj = InitiatorElement.Code;
                else
                    strForProj = "{" + vbCrLf +
                        InitiatorElement.Code + vbCrLf +
                        "}";

                
                // A template's set_UNname is used as Code directly, without the hierarchy prefix
                // that members get, because an MDX named set is referenced by its own name. Both
                // keys are copied onto the result.
                if (functionTemplate != null && !string.IsNullOrEmpty(functionTemplate.ExtendedProperties.GetValue<string>("set_UNname")))
                {
                    tmpDesignElement.Code = functionTemplate.ExtendedProperties.GetValue<string>("set_UNname");
                    strName = functionTemplate.ExtendedProperties.GetValue<string>("set_name");
                    tmpDesignElement.ExtendedProperties.SetValue("set_UNname", functionTemplate.ExtendedProperties.GetValue<string>("set_UNname"));
                    tmpDesignElement.ExtendedProperties.SetValue("set_name", functionTemplate.ExtendedProperties.GetValue<string>("set_name"));
                }
                else
                {
                    // nema templejta
                    if (tmpInitElem.Type == MdxDesignElementTypeEnum.CubeDimension || tmpInitElem.Type == MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate || tmpInitElem.Type == MdxDesignElementTypeEnum.ElementFunctionLastPeriods)
                    {
                        // Without a template, both branches give "[" + caption + "]", so the set
                        // takes the initiator's caption as its name.
                        tmpDesignElement.Code = "[" + InitiatorElement.Caption + "]";
                    }
                    else
                        tmpDesignElement.Code = "[" + InitiatorElement.Caption + "]";
                    strName = InitiatorElement.Caption;
                }
                
                string tmpAllElements = "";
                string MultipleWithCode = "";

                // Two or more selected elements are always joined with ", " inside braces; no
                // operator applies to sets.
                if (SelectedElements != null && SelectedElements.Count > 1)
                {
                    // uzmi u obzir selektovane

                    foreach (MdxDesignElement td in SelectedElements)
                    {
                        tmpInitElem = td;
                        tmpAllElements += ", " + tmpInitElem.Code + vbCrLf;

                        // extract WithCode from selected element so we can add it to the WithCode from Target element

                        if (!string.IsNullOrEmpty(tmpInitElem.WithCode) && tmpInitElem.WithCode.Length > 0)
                            MultipleWithCode = MultipleWithCode + ", " + tmpInitElem.WithCode + vbCrLf;

                    }
                    tmpAllElements = "{" + vbCrLf + tmpAllElements.Substring(2, tmpAllElements.Length - 2) + "}";
                    strForProj = tmpAllElements;

                    // Removes the leading ", " and the last two characters. One definition D: ",
                    // D\r\n" (length 5) becomes "D"; two give "D1\r\n, D2".
                    if (MultipleWithCode.Length > 4)
                        MultipleWithCode = MultipleWithCode.Substring(2, MultipleWithCode.Length - 4);
                    strFilter = MultipleWithCode;

                    // The selection is stored so a later call given this set as template can merge
                    // the same WITH texts again.
                    tmpDesignElement.ExtendedProperties.SetValue("selected_elements", SelectedElements);

                }
                else
                {
                    // ne uzimaj u obzir selektovane
                    if (functionTemplate != null && functionTemplate.ExtendedProperties != null && functionTemplate.ExtendedProperties.GetValue<MdxDesignCollection>("selected_elements") != null && functionTemplate.ExtendedProperties.GetValue<MdxDesignCollection>("selected_elements").Count > 0 || functionTemplate != null && functionTemplate.ExtendedProperties != null)
                    {
                        // As in the member builder, this holds whenever functionTemplate and its
                        // ExtendedProperties are not null; the template's stored body replaces the
                        // initiator's Code.
                        strForProj = functionTemplate.ExtendedProperties.GetValue<string>("with_code_without_declaration");
                        tmpDesignElement.UniqueName = tmpDesignElement.Code;
                        if (functionTemplate.ExtendedProperties.GetValue<MdxDesignCollection>("selected_elements") != null)
                        {
                            // ovde ih sve spoji u jedan

                            
                            string MultipleWithCodePrefix = "";
                            SelectedElements = new MdxDesignCollection();
                            SelectedElements = functionTemplate.ExtendedProperties.GetValue<MdxDesignCollection>("selected_elements");
                            foreach (MdxDesignElement td in SelectedElements)
                            {
                                tmpInitElem = td;

                                // extract WithCode from selected element so we can add it to the WithCode from Target element

                                if (!string.IsNullOrEmpty(tmpInitElem.WithCode) && tmpInitElem.WithCode.Length > 0)
                                    MultipleWithCodePrefix = MultipleWithCodePrefix + vbCrLf + tmpInitElem.WithCode + vbCrLf;

                            }

                            // Drops the leading line break; "\r\nD\r\n" becomes "D\r\n".
                            if (MultipleWithCodePrefix.Length > 4)
                                MultipleWithCodePrefix = MultipleWithCodePrefix.Substring(2, MultipleWithCodePrefix.Length - 2);
                            tmpDesignElement.WithCode = MultipleWithCodePrefix;

                            tmpDesignElement.ExtendedProperties.SetValue("selected_elements", SelectedElements);
                        }
                        else
                        {
                            tmpDesignElement.WithCode = CheckForInitiatorWithSyntax();
                        }

                        tmpDesignElement.ExtendedProperties.SetValue("with_code_without_declaration", strForProj);
                        // Sets are defined with the "SET" operator and an empty clause text, so no
                        // FORMAT_STRING or SOLVE_ORDER is ever added.
                        tmpDesignElement.WithCode = tmpDesignElement.WithCode + CreateWithMemberMDX(strName, InitiatorElement.Hierarchy.UniqueName, strForProj, "SET", "");
                        tmpDesignElement.Caption = "Set(" + strName + ")";

                        tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                        return tmpDesignElement;
                    }

                    // No multi-selection and no template: the set's WITH text starts from the
                    // initiator's definitions only.
                    strFilter = CheckForInitiatorWithSyntax();
                }

                tmpDesignElement.UniqueName = tmpDesignElement.Code;
                tmpDesignElement.WithCode = strFilter;
                // The stored body uses "SET" so a later template call rebuilds the definition the
                // same way.
                tmpDesignElement.ExtendedProperties.SetValue("with_code_without_declaration", CreateWithMemberMDXwithoutDeclaration(strName, InitiatorElement.Hierarchy.UniqueName, strForProj, "SET"));
                tmpDesignElement.WithCode = tmpDesignElement.WithCode + CreateWithMemberMDX(strName, InitiatorElement.Hierarchy.UniqueName, strForProj, "SET", "");
                tmpDesignElement.Caption = "Set(" + strName + ")";

                tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                return tmpDesignElement;
            }

            /// <summary>
            /// Generates the function_ periods to date.
            /// </summary>
            /// <param name="functionType">Type of the function.</param>
            /// <param name="setExpression">The set expression.</param>
            /// <param name="numericExpression">The numeric expression.</param>
            /// <param name="tupleElements">The tuple elements.</param>
            /// <param name="p">The p.</param>
            /// <param name="hierarchyUniquename">The hierarchy uniquename.</param>
            /// <returns></returns>
            internal MdxDesignElement GenerateFunction_PeriodsToDate(MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
            {

                // Unlike the member and set builders, the value, tuple and numeric expression keys
                // hold the caller's arguments, not placeholders.
                MdxDesignElement tmpDesignElement = new MdxDesignElement(functionType, InitiatorElement);

                tmpDesignElement.ExtendedProperties.SetValue("value", p);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
                tmpDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
                tmpDesignElement.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);

                tmpDesignElement.Target = InitiatorElement;

                MdxDesignElement ispis;
                // ExtractTimeLevel picks, from tupleElements and hierarchyUniquename, the element
                // whose unique name and caption feed both Code and Caption below.
                ispis = ExtractTimeLevel(tupleElements, hierarchyUniquename);

                // With a level unique name [Time].[Cal].[Year] and initiator Code
                // [Time].[Cal].[M5], Code is "PeriodsToDate( [Time].[Cal].[Year],
                // [Time].[Cal].[M5])"; no WITH definition is added for it.
                tmpDesignElement.Code = "PeriodsToDate( " + ExtractTimeLevelUN(ispis) + ", " + InitiatorElement.Code + ")";
                tmpDesignElement.UniqueName = tmpDesignElement.Code;
                tmpDesignElement.WithCode = CheckForInitiatorWithSyntax();

                // The short "PTD" caption pairs the level caption with the initiator's, for
                // example "PTD(Year, M5)".
                tmpDesignElement.Caption = "PTD(" + ExtractTimeLevelCaption(ispis) + ", " + InitiatorElement.Caption + ")";
                // PeriodsToDate returns a set. The Aggregate and CreateMember builders treat an
                // ElementFunctionPeriodsToDate initiator like a dimension, naming its member after
                // the caption alone.
                tmpDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;

                return tmpDesignElement;
            }


            #endregion
            
            
        #endregion
    }

    #endregion
}
