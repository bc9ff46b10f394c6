/*
 * Builds MDX text for time-relative functions (ParallelPeriod expansions, LastPeriods, Lag, Item),
 * for Extract over an axis, and for drill operations, each returned as a new MdxDesignElement. The
 * function generators read the shared InitiatorElement, build new code and a caption from it,
 * record their inputs under the extended-property keys "value", "numeric_set_tuple",
 * "numeric_expression" and "hierarchy_un", and carry the initiator's WITH text forward through
 * CheckForInitiatorWithSyntax. GenerateFunction_ParallelPeriods reads what other generators
 * stored, such as the LastPeriods count under "value" and a PeriodsToDate tuple under
 * "numeric_set_tuple", so those keys must stay in step. CreateOperation dispatches drill requests
 * by type, and SwapAxes rebuilds a query structure with its two axes exchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Factory
{
    public partial class MdxFactory
    {
        /// <summary>
        /// Generates the MDX.Parallel period function 
        /// </summary>
        internal MdxDesignElement GenerateFunction_ParallelPeriods(MdxDesignElementTypeEnum functionType,
            MdxDesignElement setExpression, MdxDesignElement numericExpression,
            IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            // Expands the initiator into a set of p shifted copies followed by the initiator
            // itself. p is truncated to an int, so 2.7 gives two copies, and zero or a negative
            // value gives only the initiator in braces. The shape of each copy depends on what the
            // initiator is: a member range, an aggregate over a range, over LastPeriods or over
            // PeriodsToDate, a PeriodsToDate set, or anything else. Calculated members or named
            // sets the copies need are collected in withMember and appended to the result's WITH
            // code.
            MdxDesignElement result = new MdxDesignElement(functionType, InitiatorElement);
            result.ExtendedProperties.SetValue("value", p);
            result.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            result.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            // hierarchy_un records the initiator's own hierarchy, not the hierarchyUniquename
            // argument that drives the time-level lookup and the calculated member names.
            result.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);

            result.Target = InitiatorElement;

            MdxDesignElement timeLevel = null;
            MdxDesignElement higherTimeLevel = null;
            // resultAsMdde starts as the initiator and is narrowed below to the element whose code
            // or caption the copies are built from; mdeResult holds the aggregate's target, or the
            // range itself for a bare range initiator.
            MdxDesignElement resultAsMdde = (MdxDesignElement)InitiatorElement;
            MdxDesignElement mdeResult = null;
            MdxDesignElement mdeSetResult = null;
            MdxDesignElement mdeStartMember = null;
            MdxDesignElement mdeEndMember = null;

            // Generation without operation
            if (resultAsMdde == null) return (null);

            // Need to extract aggregation
            if (resultAsMdde.Type == MdxDesignElementTypeEnum.ElementAggregate)
            {
                // An aggregate is looked through: its target decides which branch is taken further
                // down. A range target must carry both StartMember and EndMember, otherwise no
                // expression can be built and null is returned.
                mdeResult = (MdxDesignElement)resultAsMdde.Target;

                if (mdeResult.Type == MdxDesignElementTypeEnum.CubeDimension)
                {
                    resultAsMdde = mdeResult;
                    mdeStartMember = resultAsMdde.ExtendedProperties.GetValue<MdxDesignElement>("StartMember");
                    mdeEndMember = resultAsMdde.ExtendedProperties.GetValue<MdxDesignElement>("EndMember");
                    if ((mdeStartMember == null) || (mdeEndMember == null)) return (null);
                }
                else if (mdeResult.Type == MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate)
                {
                    // For a PeriodsToDate target, resultAsMdde moves to that function's own
                    // target, whose caption later names the calculated members.
                    resultAsMdde = (MdxDesignElement)mdeResult.Target;
                }
                else if (mdeResult.Type == MdxDesignElementTypeEnum.ElementFunctionLastPeriods)
                {
                    resultAsMdde = mdeResult;
                }
                else if (mdeResult.ResultType == MdxDesignElementTypeEnum.ResultMember)
                {
                    resultAsMdde = mdeResult;
                }
            }
            else
            {
                if (resultAsMdde.Type == MdxDesignElementTypeEnum.CubeDimension)
                {
                    // A bare range initiator also needs both ends; mdeResult is set to it so the
                    // range branches can use the same variables.
                    mdeResult = resultAsMdde;
                    mdeStartMember = resultAsMdde.ExtendedProperties.GetValue<MdxDesignElement>("StartMember");
                    mdeEndMember = resultAsMdde.ExtendedProperties.GetValue<MdxDesignElement>("EndMember");
                    if ((mdeStartMember == null) || (mdeEndMember == null)) return (null);
                }
            }

            // The time level is the first tuple element on hierarchyUniquename. When none is found
            // it stays null, and the level helpers then return the literal texts "LevelUN" and
            // "LevelCaption" in its place.
            timeLevel = ExtractTimeLevel(tupleElements, hierarchyUniquename);

            // with collects the set items, each prefixed with ", "; withMember collects calculated
            // member and named set definitions for the WITH clause.
            string with = "";
            string withMember = "";
            string memberExpression;

            string s = "";

            if (((MdxDesignElement)InitiatorElement).Type == MdxDesignElementTypeEnum.CubeDimension)
            {
                // Counting i down from p lists the furthest shift first. For a range initiator
                // with ends S and E and p = 2, the items are ParallelPeriod(L, 2, S) :
                // ParallelPeriod(L, 2, E) and then the same range with 1, where L is the time
                // level unique name.
                for (int i = (int)p; i > 0; i -= 1)
                {
                    s = with + ", ParallelPeriod( "
                                 + ExtractTimeLevelUN(timeLevel) + ", " + i.ToString() + ", "
                                 + mdeStartMember.Code + ") : ParallelPeriod( "
                                 + ExtractTimeLevelUN(timeLevel) + ", " + i.ToString() + ", "
                                 + mdeEndMember.Code + ")" + vbCrLf;
                    with = s;
                }
            }
            else if (((MdxDesignElement)InitiatorElement).Type == MdxDesignElementTypeEnum.ElementAggregate
             && mdeResult.Type == MdxDesignElementTypeEnum.CubeDimension)
            {
                for (int i = (int)p; i > 0; i -= 1)
                {
                    memberExpression = "";
                    // For an aggregate over a range, each shifted range is wrapped in braces and
                    // turned into an AGGREGATE calculated member on hierarchyUniquename named
                    // PP-i_<level caption>(<start caption> : <end caption>). The set then refers
                    // to that member by name under the hierarchy. The name given to
                    // CreateWithMemberMDX and the bracketed reference below must match exactly, so
                    // change both together.
                    s = memberExpression + "{" + vbCrLf + "ParallelPeriod( "
                                 + ExtractTimeLevelUN(timeLevel) + ", " + i.ToString() + ", "
                                 + mdeStartMember.Code + ") : ParallelPeriod( "
                                 + ExtractTimeLevelUN(timeLevel) + ", " + i.ToString() + ", "
                                 + mdeEndMember.Code + ")" + vbCrLf + "}";
                    memberExpression = s;
                    s = withMember + vbCrLf + CreateWithMemberMDX(
                        "PP-" + i.ToString() + "_" + ExtractTimeLevelCaption(timeLevel)
                        + "(" + mdeStartMember.Caption + " : " + mdeEndMember.Caption + ")",
                        hierarchyUniquename, memberExpression, "AGGREGATE", "") + vbCrLf;
                    withMember = s;
                    s = with + ", " + hierarchyUniquename + ".[PP-" + i.ToString() + "_"
                                 + ExtractTimeLevelCaption(timeLevel) + "("
                                 + mdeStartMember.Caption + " : " + mdeEndMember.Caption + ")" + "]" + vbCrLf;
                    with = s;
                }
            }
            else if (((MdxDesignElement)InitiatorElement).Type == MdxDesignElementTypeEnum.ElementAggregate
             && mdeResult.Type == MdxDesignElementTypeEnum.ElementFunctionLastPeriods)
            {
                // The LastPeriods count comes from the "value" property that
                // GenerateFunction_LastPeriods stores. For p = 2 over LastPeriods(3, X), the
                // members wrap LastPeriods(3, ParallelPeriod(L, 2, X)) and LastPeriods(3,
                // ParallelPeriod(L, 1, X)), where X is the code of the LastPeriods target.
                mdeSetResult = (MdxDesignElement)mdeResult.Target;
                if (mdeSetResult == null) return (null);
                decimal lastPeriodsLag = 0;
                lastPeriodsLag = mdeResult.ExtendedProperties.GetValue<decimal>("value");
                // Only this branch puts an extra vbCrLf before the first definition.
                withMember += vbCrLf;
                for (int i = (int)p; i > 0; i -= 1)
                {
                    memberExpression = "";
                    s = memberExpression + "LastPeriods"
                                 + vbCrLf + "(" + lastPeriodsLag.ToString()
                                 + ", ParallelPeriod( "
                                 + ExtractTimeLevelUN(timeLevel) + ", " + i.ToString() + ", "
                                 + mdeSetResult.Code + "))";
                    memberExpression = s;
                    s = withMember + vbCrLf + CreateWithMemberMDX(
                        "LastPeriods(" + lastPeriodsLag.ToString() + ", PP-" + i.ToString() + "_"
                        + ExtractTimeLevelCaption(timeLevel) + "(" + mdeSetResult.Caption + "))",
                        hierarchyUniquename, memberExpression, "AGGREGATE", "") + vbCrLf;
                    withMember = s;
                    s = with + ", " + hierarchyUniquename + ".[LastPeriods(" + lastPeriodsLag.ToString()
                                 + ", PP-" + i.ToString() + "_" + ExtractTimeLevelCaption(timeLevel) + "("
                                 + mdeSetResult.Caption + "))" + "]" + vbCrLf;
                    with = s;
                }
            }
            else if (((MdxDesignElement)InitiatorElement).Type == MdxDesignElementTypeEnum.ElementAggregate
             && mdeResult.Type == MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate)
            {
                mdeSetResult = (MdxDesignElement)mdeResult.Target;
                if (mdeSetResult == null) return (null);
                // The outer level for PeriodsToDate comes from the tuple that the PeriodsToDate
                // element stored under numeric_set_tuple, while the shift itself uses timeLevel;
                // without that outer level null is returned. Each member is named PP-i_ followed
                // by the caption of the PeriodsToDate target.
                higherTimeLevel = ExtractTimeLevel(
                    mdeResult.ExtendedProperties.GetValue<MdxDesignCollection>("numeric_set_tuple"),
                    hierarchyUniquename);
                if (higherTimeLevel == null) return (null);
                for (int i = (int)p; i > 0; i -= 1)
                {
                    memberExpression = "";
                    s = memberExpression + "PeriodsToDate" + vbCrLf + "("
                                 + ExtractTimeLevelUN(higherTimeLevel)
                                 + ", ParallelPeriod( "
                                 + ExtractTimeLevelUN(timeLevel) + ", "
                                 + i.ToString() + ", "
                                 + mdeSetResult.Code + "))";
                    memberExpression = s;
                    withMember = withMember + vbCrLf + CreateWithMemberMDX("PP-" + i.ToString() + "_" + resultAsMdde.Caption,
                                                                          hierarchyUniquename, memberExpression, "AGGREGATE", "") + vbCrLf;
                    s = with + ", " + hierarchyUniquename + ".[PP-" + i.ToString() + "_"
                                 + resultAsMdde.Caption + "]" + vbCrLf;
                    with = s;
                }
            }
            else if (resultAsMdde.Type == MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate)
            {
                // Reached when the initiator itself is a PeriodsToDate element rather than an
                // aggregate. Each shifted PeriodsToDate becomes a named set (SET rather than
                // AGGREGATE) called PTD-i_<caption>, and the list refers to it in brackets without
                // the hierarchy prefix, because it is a set and not a member.
                mdeSetResult = resultAsMdde;
                if (mdeSetResult == null) return (null);
                MdxDesignElement mdeResultType1 = (MdxDesignElement)mdeSetResult.Target;
                if (mdeResultType1 == null) return (null);
                higherTimeLevel = ExtractTimeLevel(
                    mdeSetResult.ExtendedProperties.GetValue<MdxDesignCollection>("numeric_set_tuple"),
                    hierarchyUniquename);
                if (higherTimeLevel == null) return (null);
                for (int i = (int)p; i > 0; i -= 1)
                {
                    memberExpression = "";
                    s = memberExpression + "PeriodsToDate" + vbCrLf + "("
                                 + ExtractTimeLevelUN(higherTimeLevel)
                                 + ", ParallelPeriod( "
                                 + ExtractTimeLevelUN(timeLevel) + ", "
                                 + i.ToString() + ", "
                                 + mdeResultType1.Code + "))";
                    memberExpression = s;
                    withMember = withMember + vbCrLf + CreateWithMemberMDX("PTD-" + i.ToString() + "_" + mdeSetResult.Caption,
                                                                          hierarchyUniquename, memberExpression, "SET", "") + vbCrLf;
                    s = with + ", [PTD-" + i.ToString() + "_"
                                 + mdeSetResult.Caption + "]" + vbCrLf;
                    with = s;
                }
            }
            else
            {
                // Fallback for a single member or any other initiator: plain ParallelPeriod calls
                // on its code.
                for (int i = (int)p; i > 0; i -= 1)
                {
                    s = with + ", ParallelPeriod( "
                                 + ExtractTimeLevelUN(timeLevel) + ", "
                                 + i.ToString() + ", "
                                 + InitiatorElement.Code + ")" + vbCrLf;
                    with = s;
                }
            }

            // The initiator itself always closes the list, so with is never empty and always
            // begins with ", ". Example, p = 2 on member M: with grows to ", ParallelPeriod( L, 2,
            // M)", then ", ParallelPeriod( L, 1, M)", then ", M", with vbCrLf between the items.
            s = with + ", " + InitiatorElement.Code;
            with = s;

            // Substring(2) drops the leading ", " before the list is wrapped in braces.
            result.Code = ("{" + vbCrLf + with.Substring(2, with.Length - 2) + vbCrLf + "}");

            result.UniqueName = result.Code;

            // The initiator's own WITH text comes first, so the definitions it relies on precede
            // the new members and sets; assigning withMember alone would drop them.
            result.WithCode = CheckForInitiatorWithSyntax();
            result.WithCode = result.WithCode + withMember;

            // The caption shows p as given, so 2.7 appears even though only two copies were built.
            result.Caption = ("ParallelPeriods("
                              + ExtractTimeLevelCaption(timeLevel)
                              + ", " + p.ToString()
                              + ", " + InitiatorElement.Caption + ")");

            // The result is always a set, whatever the initiator's result type was.
            result.ResultType = MdxDesignElementTypeEnum.ResultSet;

            return (result);
        }


        /// <summary>
        /// Generates the MDX Last. Periods function 
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        internal MdxDesignElement GenerateFunction_LastPeriods(MdxDesignElementTypeEnum functionType,
            MdxDesignElement setExpression, MdxDesignElement numericExpression,
            IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            MdxDesignElement result;
            // LastPeriods wraps the initiator unchanged, e.g. p = 3 on X gives LastPeriods(3, X).
            // The p stored under "value" is what GenerateFunction_ParallelPeriods later reads as
            // the LastPeriods count.
            result = new MdxDesignElement(functionType, InitiatorElement);
            result.ExtendedProperties.SetValue("value", p);
            result.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            result.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            result.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);

            // code: LastPeriods(integer, result)
            result.Target = InitiatorElement;

            result.Code = "LastPeriods(" + p.ToString() + ", " + InitiatorElement.Code + ")";

            result.UniqueName = result.Code;

            // Only the initiator's WITH text is passed on, since this wrapper adds no definitions
            // of its own.
            result.WithCode = CheckForInitiatorWithSyntax();

            result.Caption = "LastPeriods(" + p.ToString() + ", " + InitiatorElement.Caption + ")";

            result.ResultType = MdxDesignElementTypeEnum.ResultSet;

            return (result);
        }

        /// <summary>
        /// Generates the Lag MDX function 
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        internal MdxDesignElement GenerateFunction_Lag(MdxDesignElementTypeEnum functionType,
            MdxDesignElement setExpression, MdxDesignElement numericExpression,
            IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            MdxDesignElement result;
            result = new MdxDesignElement(functionType, InitiatorElement);
            result.ExtendedProperties.SetValue("value", p);
            result.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            result.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            result.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);

            result.Target = InitiatorElement;

            // Lag is written as a method call on the initiator's code, e.g. X.Lag(1), and the
            // result is typed as a member rather than a set.
            result.Code = InitiatorElement.Code + ".Lag(" + p.ToString() + ")";

            result.UniqueName = result.Code;

            result.WithCode = CheckForInitiatorWithSyntax();

            result.Caption = "(" + InitiatorElement.Caption + ")" + ".Lag(" + p.ToString() + ")";

            result.ResultType = MdxDesignElementTypeEnum.ResultMember;

            return (result);
        }

        /// <summary>
        /// Generates the Item MDX function 
        /// </summary>
        /// <param name="functionType"></param>
        /// <param name="setExpression"></param>
        /// <param name="numericExpression"></param>
        internal MdxDesignElement GenerateFunction_Item(MdxDesignElementTypeEnum functionType,
            MdxDesignElement setExpression, MdxDesignElement numericExpression,
            IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            MdxDesignElement result;
            result = new MdxDesignElement(functionType, InitiatorElement);
            result.ExtendedProperties.SetValue("value", p);
            result.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
            result.ExtendedProperties.SetValue("numeric_expression", numericExpression);
            result.ExtendedProperties.SetValue("hierarchy_un", InitiatorElement.Hierarchy.UniqueName);

            result.Target = InitiatorElement;

            MdxDesignElement resultAs = (MdxDesignElement)InitiatorElement;
            // Whether or not the initiator is a hierarchy, the code is the initiator's code
            // followed by .Item(p), and the result is typed as a member.
            if (resultAs.Type == MdxDesignElementTypeEnum.CubeHierarchy)
            {
                result.Code = InitiatorElement.Code + ".Item(" + p.ToString() + ")";
            }
            else
            {
                result.Code = InitiatorElement.Code + ".Item(" + p.ToString() + ")";
            }


            result.UniqueName = result.Code;

            result.WithCode = CheckForInitiatorWithSyntax();

            result.Caption = "(" + InitiatorElement.Caption + ")" + ".Item(" + p.ToString() + ")";

            result.ResultType = MdxDesignElementTypeEnum.ResultMember;

            return (result);
        }


        /// <summary>
        /// Returns the WITH code of the initiator element
        /// <returns>The initiator's WITH MDX segments, or an empty string when it has none</returns>
        /// </summary>
        internal string CheckForInitiatorWithSyntax()
        {
            string result;
            // Returns "" instead of null, so callers can append further WITH text directly.
            if (!String.IsNullOrEmpty(((MdxDesignElement)InitiatorElement).WithCode))
            {
                result = ((MdxDesignElement)InitiatorElement).WithCode;
            }
            else
            {
                result = ("");
            }
            return (result);
        }

        /// <summary>
        /// Extracts the time level for MDX functions
        /// </summary>
        /// <param name="tupleElements">Tuple elements to search</param>
        /// <param name="hierarchyUniquename">Unique name of the time hierarchy</param>
        /// <returns>The first tuple element of the given hierarchy, or null</returns>
        private static MdxDesignElement ExtractTimeLevel(
            IMdxDesignCollection tupleElements, string hierarchyUniquename
        )
        {
            // Returns the first element whose hierarchy unique name equals the given one by
            // ordinal string comparison; an empty collection or no match gives null. When several
            // elements share the hierarchy, the collection's order decides which one is used.
            foreach (MdxDesignElement tupleElement in tupleElements)
            {
                if (tupleElement.Hierarchy.UniqueName == hierarchyUniquename)
                {
                    return (tupleElement);
                }
            }
            return(null);
        }

        private string ExtractTimeLevelCaption(MdxDesignElement mdeTimeLevel)
        {
            // Returns the level's caption, or the fixed text "LevelCaption" when no level was
            // found, so the generated name still has text in that slot.
            if (mdeTimeLevel != null) return (mdeTimeLevel.Caption);
            return ("LevelCaption");
        }

        private string ExtractTimeLevelUN(MdxDesignElement mdeTimeLevel)
        {
            // Returns the level's unique name, or the fixed text "LevelUN" when no level was
            // found.
            if (mdeTimeLevel != null) return (mdeTimeLevel.UniqueName);
            return ("LevelUN");
        }


        /// <summary>
        /// Cube browsing support - axis swapping used to implement pivoting behaviour   
        /// </summary>
        /// <param name="g"></param>
        internal void SwapAxes(GeneratedMdx g)
        {
            MdxStructure structureSwaped;
            // Hands the constructor the Axis1 group (elements, functions, hierarchy functions)
            // before the Axis0 group, so the two trade places. WITH, FROM, WHERE and cell
            // properties pass through as they are.
            structureSwaped = new MdxStructure(g.Structure.With,
                g.Structure.Axis1, g.Structure.Axis1Functions, g.Structure.Axis1HierarchyFunctions,
                g.Structure.Axis0, g.Structure.Axis0Functions, g.Structure.Axis0HierarchyFunctions,
                g.Structure.From, g.Structure.Where, g.Structure.WhereFunctions,
                g.Structure.WhereHierarchyFunctions, g.Structure.CellProperties);
            // The name properties are rewritten so each collection's name matches its new axis
            // position; the new structure then replaces the old one on g.
            structureSwaped.Axis0.ExtendedProperties.SetValue("name", "0");
            structureSwaped.Axis1.ExtendedProperties.SetValue("name", "1");
            g.Structure = structureSwaped;
        }


        /// <summary>
        /// MDX generartor.Function.Extract
        /// </summary>
        /// <param name="setExpression"></param>
        /// <param name="hierarchiesToRemove"></param>
        internal MdxDesignElement GenerateFunction_Extract(IMdxDesignCollection axisElements, MdxDesignElement setExpression, IMdxDesignCollection hierarchiesToRemove)
        {
            string code;
            List<string> hierarchies = new List<string>();
            

            // Builds Extract(<set>, h1, h2, ...) from the distinct hierarchies of the included
            // axis elements, skipping any hierarchy whose unique name is a key in
            // hierarchiesToRemove. Example: included elements on [Time], [Time] and [Product],
            // with [Product] removed, give Extract(<set code>, [Time]) with newlines around the
            // arguments.
            code = "Extract(" + Environment.NewLine + setExpression.Code + "," + Environment.NewLine;

            foreach (MdxDesignElement mde in axisElements.Values.Where(mde => mde.Included).Where(mde => !hierarchiesToRemove.Keys.Contains(mde.Hierarchy.UniqueName)))
                if (!hierarchies.Contains(mde.Hierarchy.UniqueName))
                    hierarchies.Add(mde.Hierarchy.UniqueName);

            // Each name is followed by ", ", and the last two characters are cut off next so the
            // final separator does not reach the closing parenthesis.
            foreach (string h in hierarchies) code = code + h + ", ";

            code = code.Substring(0, code.Length - 2) + Environment.NewLine + ")";
            MdxDesignElement result = new MdxDesignElement(MdxDesignElementTypeEnum.AxisExtract, code, "Extract");

            result.Target = setExpression;
            // The removed hierarchies are kept under numeric_set_tuple, and the set expression
            // becomes the Target.
            result.ExtendedProperties.SetValue("numeric_set_tuple", hierarchiesToRemove);

            return (result);
        }

        

        /// <summary>
        /// MDX generartor.Function.Extract applied to an axis of the generated select
        /// </summary>
        /// <param name="hierarchiesToRemove"></param>
        internal MdxDesignElement GenerateFunction_Extract(MdxStructure ms, IMdxDesignCollection hierarchiesToRemove, int axis)
        {
            MdxDesignElement mdeSelect;
            MdxDesignElement mdeFrom;
            MdxDesignElement mdeAxis;
            IMdxDesignCollection axisElements;

            mdeSelect = GenerateSelect(ms);

            // The select element's Target is read as a list whose second item is the FROM element,
            // and that element's Target as a list indexed by axis number, so axis must be a valid
            // index there. Any axis other than 0 takes its elements from Axis1.
            mdeFrom = ((IList<MdxDesignElement>)(IMdxDesignCollection)mdeSelect.Target)[1];
            mdeAxis = ((IList<MdxDesignElement>)(IMdxDesignCollection)mdeFrom.Target)[axis];

            axisElements = axis== 0 ?ms.Axis0 : ms.Axis1;
            
            return(GenerateFunction_Extract(axisElements, mdeAxis, hierarchiesToRemove));
        }

        internal MdxDesignElement CreateOperation(MdxDesignElementTypeEnum operationType,
            IMdxDesignCollection axisElements,
            IMdxDesignCollection axisFunctions,
            IMdxDesignCollection hierarchyFunctions,
            MdxDesignElement target
            )
        {
            // A null from any creator, or an operation type with no case, becomes a
            // NotSupportedException, so callers never receive null.
            MdxDesignElement result = null;
            switch (operationType)
            {
                case MdxDesignElementTypeEnum.MdxOperationDrillDownLevel:
                    result = CreateOperation_DrillDownLevel(axisElements, axisFunctions, hierarchyFunctions, target);
                    break;
                case MdxDesignElementTypeEnum.MdxOperationDrillDownMember:
                    result = CreateOperation_DrillDownMember(axisElements, axisFunctions, hierarchyFunctions, target);
                    break;
                case MdxDesignElementTypeEnum.MdxOperationDrillDownSet:
                    result = CreateOperation_DrillDownSet(axisElements, axisFunctions, hierarchyFunctions, target);
                    break;
                case MdxDesignElementTypeEnum.MdxOperationDrillUpLevel:
                    result = CreateOperation_DrillDownLevel(axisElements, axisFunctions, hierarchyFunctions, target);
                    break;
                case MdxDesignElementTypeEnum.MdxOperationDrillUpMember:
                    result = CreateOperation_DrillUpMember(axisElements, axisFunctions, hierarchyFunctions, target);
                    break;
                case MdxDesignElementTypeEnum.MdxOperationDrillUpSet:
                    result = CreateOperation_DrillUpSet(axisElements, axisFunctions, hierarchyFunctions, target);
                    break;
            }

            if (result == null) throw new NotSupportedException("Unsupported operation type: " + operationType);
            return (result);
        }

        public MdxDesignElement CreateOperation_DrillDownLevel(
            IMdxDesignCollection axisElements,
            IMdxDesignCollection axisFunctions,
            IMdxDesignCollection hierarchyFunctions,
            MdxDesignElement level
            )
        {
            // destination_level and destination_caption must already be set on the level element.
            // The code takes that level's members across the whole hierarchy with
            // Descendants(hierarchy, level, SELF).
            string destinationLevel = level.ExtendedProperties.GetValue<string>("destination_level");
            string destinationCaption = level.ExtendedProperties.GetValue<string>("destination_caption");

            string code = "Descendants(" + level.Hierarchy.UniqueName + "," + destinationLevel + ", SELF)";
            // Hierarchy, Parent and Dimension are copied from the level, and the level itself
            // becomes the Target.
            MdxDesignElement result = new MdxDesignElement(MdxDesignElementTypeEnum.MdxOperationDrillDownLevel, code, "DrillDownLevel(" + destinationCaption + ")")
            {
                Hierarchy = level.Hierarchy,
                ResultType = MdxDesignElementTypeEnum.ResultSet,
                Target = level,
                Parent = level.Parent,
                Dimension = level.Dimension
            };
            return result;
        }

        private MdxDesignElement CreateOperation_DrillDownMember(
            IMdxDesignCollection axisElements,
            IMdxDesignCollection axisFunctions,
            IMdxDesignCollection hierarchyFunctions,
            MdxDesignElement target
            )
        {
            // Reads the same destination properties, this time from the member being drilled.
            string level = target.ExtendedProperties.GetValue<string>("destination_level");
            string destinationCaption = target.ExtendedProperties.GetValue<string>("destination_caption");

            // Axis elements on the same hierarchy as the target form the tuple passed to
            // GenerateTuple, whose code feeds Extract below.
            MdxDesignCollection tupleMembers = new MdxDesignCollection();
            foreach (MdxDesignElement mde in axisElements)
                if (mde.Hierarchy == target.Hierarchy)
                    tupleMembers.Add(mde);
            MdxDesignElement tupleManipulatedCode = GenerateTuple(axisElements, tupleMembers, true);

            // Much attention is required for Extract which is not supported towards hiearchies having hidden members
            string code = string.Format(
                "Hierarchize({{" +
                    "Filter(" +
                        "Extract({{{0}}}, {1}), " +
                        "NOT {1}.CurrentMember IS {3}" +
                    "), " +
                    "Descendants({3}, {2}, SELF)" +
                "}})"
                , tupleManipulatedCode.Code, target.Hierarchy, level, target.UniqueName);
            MdxDesignElement result = new MdxDesignElement(MdxDesignElementTypeEnum.MdxOperationDrillDownMember, code, "DrillDownMember(" + target.Caption + ")")
            {
                Hierarchy = target.Hierarchy,
                ResultType = MdxDesignElementTypeEnum.ResultSet,
                Target = target
            };
            return result;
        }
    }
}
