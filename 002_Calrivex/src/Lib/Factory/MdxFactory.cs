/*
 * Builds MDX text for set operations: WHERE-clause tuples, CrossJoin and nested Generate
 * expressions, contribution (percent-of-subtotal) queries and braced member sets per hierarchy.
 * Each result is an MdxDesignElement whose Code holds the expression and whose WithCode holds any
 * calculated members or named sets it depends on. Those definitions come from CreateWithMember and
 * CreateWithMemberMDX and are gathered in shared instance collections such as withElements_Where,
 * withElements_ForAxes and HierarchyMdxCollection. GenerateContribution runs its steps in a fixed
 * order: temp named sets, then subtotal members built on them, then chained Generate calls, then
 * percent measures that divide by the last set's Sub Total. Multi-element chains are built
 * left-nested, with each step's result fed into the next call.
 */
namespace Calrivex.Lib.Factory
{
    using System;
    using System.Data;
    using Calrivex.Lib.Olap.Core;
    using Calrivex.Lib.Olap.Mdx.Generator;
    using Calrivex.Lib.Olap.Structure;
    using Calrivex.Lib.Olap.MDX.Generator;

    public partial class MdxFactory
    {
        #region Mdx - Set functions

        /// <summary>
        /// Generates the where set.
        /// </summary>
        /// <param name="setElements">The set elements.</param>
        /// <returns></returns>
        private MdxDesignElement GenerateWhereSet(IMdxDesignCollection setElements)
        {


            // Each call starts a fresh withElements_Where, so the calculated members gathered here
            // reflect only this set of elements.
            withElements_Where = new MdxDesignCollection();

            MdxDesignElement mde;

            string code = string.Empty;
            string fwCode = string.Empty;

            // The "()" default is replaced in each branch below; fwCode collects the WITH
            // definitions that the returned tuple depends on.
            code = "()";
            fwCode = "";

            // An empty collection yields empty code, so there is no slicer tuple at all.
            if (setElements.Count == 0)
            {
                code = "";
            }
            else if (setElements.Count == 1)
            {
                if (setElements[0].ResultType == MdxDesignElementTypeEnum.MdxOperationManage)
                {
                    // A manage operation whose code is already a braced set, such as "{[A].[x]}",
                    // becomes "([A].[x])"; the Length > 2 check sends a bare "{}" to the else
                    // path, giving "({})".
                    if (setElements[0].Code.Trim().StartsWith("{") && setElements[0].Code.Trim().EndsWith("}") && setElements[0].Code.Length > 2)
                    {
                        code = "(" + setElements[0].Code.Substring(1, setElements[0].Code.Length - 2) + ")";
                    }
                    else
                    {
                        code = "(" + setElements[0].Code + ")";
                    }

                }
                else
                {
                    mde = CreateWithMember("MM-" + setElements[0].Hierarchy.Caption, setElements[0], "AGGREGATE");
                    withElements_Where.Add(setElements[0]);

                    // Any WithCode the element already carries is passed on with a trailing comma
                    // and vbCrLf so it can be joined with other definitions.
                    if (!string.IsNullOrEmpty(setElements[0].WithCode))
                        fwCode += setElements[0].WithCode + "," + vbCrLf;



                    code = "(" + setElements[0].Code + ")";
                }

            }
            else
            {
                // With several elements each one fills one comma-separated tuple position: manage
                // operations contribute their code as is, and every other element is replaced by
                // an aggregate calculated member on its hierarchy.
                code = "(" + vbCrLf;

                foreach (MdxDesignElement mde2 in setElements.Values)
                {
                    if (mde2.ResultType == MdxDesignElementTypeEnum.MdxOperationManage)
                    {
                        code += mde2.Code + vbCrLf + ",";
                    }
                    else
                    {
                        // Example: an element on hierarchy [Store].[Region] with caption Region
                        // yields the member [Store].[Region].[MM-Region], defined in fwCode as
                        // Aggregate of the element's code, and that member name is what enters the
                        // tuple.
                        mde = CreateWithMember("MM-" + mde2.Hierarchy.Caption, mde2, "AGGREGATE");
                        withElements_Where.Add(mde);

                        // The definition text is built with the same arguments CreateWithMember
                        // passes to CreateWithMemberMDX, so it matches mde.WithCode.
                        fwCode += CreateWithMemberMDX("MM-" + mde2.Hierarchy.Caption, mde2.Hierarchy.UniqueName, mde2.Code, "AGGREGATE", "") + "," + vbCrLf;

                        if (!string.IsNullOrEmpty(mde2.WithCode))
                            fwCode += mde2.WithCode + "," + vbCrLf;

                        code += mde2.Hierarchy.UniqueName + ".[MM-" + mde2.Hierarchy.Caption + "]," + vbCrLf;
                    }
                }

                // Both kinds of entry end in a comma and a vbCrLf (in either order), so cutting
                // three characters removes the last separator, provided vbCrLf is two characters;
                // the tuple is then closed.
                code = code.Substring(0, code.Length - 3) + vbCrLf + ")";

                // The same three-character trim drops the trailing separator from the WITH
                // definitions; the length check skips it when no definition was added.
                if (fwCode.Length > 3)
                    fwCode = fwCode.Substring(0, fwCode.Length - 3) + vbCrLf;

            }


            // The result is typed as a result set, keeps the original elements as its Target and
            // carries the collected definitions in WithCode.
            return new MdxDesignElement(MdxDesignElementTypeEnum.MdxOperationDrillDownMember, code)
            {
                Target = setElements,
                WithCode = fwCode,
                ResultType = MdxDesignElementTypeEnum.ResultSet
            };
        }

        /// <summary>
        /// Generates the cross join.
        /// </summary>
        /// <param name="setElements">The set elements.</param>
        /// <param name="useNestedMethod">if set to <c>true</c> [use nested method].</param>
        /// <returns></returns>
        public MdxDesignElement GenerateCrossJoin(IMdxDesignCollection axisElements, IMdxDesignCollection setElements, bool useNestedMethod)
        {
            // No hierarchy gives a CrossJoin of two empty sets, i.e. the empty set. A single
            // hierarchy has nothing to join with, so its elements make up the set themselves.
            if (setElements.Hierarchies.Count == 0)
                return new MdxDesignElement(MdxDesignElementTypeEnum.CubeRangeMember, "CrossJoin({}, {})");
            else if (setElements.Hierarchies.Count == 1)
                return new MdxDesignElement(MdxDesignElementTypeEnum.CubeRangeMember, "{" + GenerateSet(setElements).Code + "}");
            else if (useNestedMethod)
                return GenerateCrossJoin_Nested(setElements);
            else
                return GenerateCrossJoin_Standard(axisElements, setElements);
        }

        /// <summary>
        /// Builds a contribution query: each set element becomes a named temp set, every set after
        /// the first gains a Sub Total member, and the sets are chained with nested Generate calls
        /// so each member of an earlier set is followed by the next set's members plus its Sub
        /// Total. Needs at least two set elements, since TempMdxCollection[0] and [1] are read.
        /// </summary>
        public MdxDesignElement GenerateContribution(IMdxDesignCollection setElements, bool useNestedMethod)
        {


            int i = 0;

            // These four collections are instance state shared with the helper methods below and
            // are rebuilt on every call, so entries from an earlier contribution do not carry
            // over.
            TempMdxCollectionSets = new MdxDesignCollection();
            TempMdxCollection = new MdxDesignCollection();
            TempMdxCollection1 = new MdxDesignCollection();
            TempMeasuresCollection = new MdxDesignCollection();


            // Order matters: the subtotal step reads TempMdxCollectionSets filled by the temp-set
            // step, and the Generate chain reads TempMdxCollection filled by the subtotal step.
            GenerateContribution_CreateTempSets(setElements);
            GenerateContribution_CreateMembersSubTotal();



            MdxDesignElement mdxde, mdxde1;
            // Example with three sets A, B, C on hierarchies HA, HB, HC: the first call gives
            // Generate(A, CrossJoin({HA.CurrentMember}, B)), and the loop's call with i = 2 wraps
            // it as Generate(previous, CrossJoin(CrossJoin({HA.CurrentMember},
            // {HB.CurrentMember}), {C})).
            mdxde = mdxde1 = GenerateGenerateFunction(TempMdxCollection, TempMdxCollection[0], TempMdxCollection[1], i + 1);

            i = i + 2;
            while (i < TempMdxCollection.Count)
            {

                mdxde = GenerateGenerateFunction(TempMdxCollection, mdxde1, TempMdxCollection[i], i);
                mdxde1 = mdxde;
                i++;
            }

            // Percent measures are added only when measurePosition is "a0"; otherwise the Generate
            // expression is returned without them.
            if (measurePosition == "a0")
            {
                GenerateContribution_CreateMeasures(setElements);
            }

            return mdxde;

        }

        /// <summary>
        /// For each item on Axis0 that belongs to the Measures hierarchy, adds a calculated
        /// percentage member dividing the measure by its value at the Sub Total member of the last
        /// set element's hierarchy.
        /// </summary>
        public void GenerateContribution_CreateMeasures(IMdxDesignCollection setElements)
        {
            MdxDesignElement mdxde2;



            foreach (MdxDesignElement item in mdxStructure.Axis0)
            {
                // The ToUpper prefix test matches the Measures hierarchy in any letter case.
                if (item.Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]"))
                {

                    mdxde2 = new MdxDesignElement();
                    mdxde2 = new MdxDesignElement();
                    // Example: [Measures].[Sales] with caption Sales gets [Measures].[ << %
                    // Sales], defined as [Measures].[Sales] / ([H].[Sub Total],
                    // [Measures].[Sales]) where H is the last set's hierarchy, formatted as
                    // Percent.
                    mdxde2.UniqueName = item.Hierarchy.UniqueName + ".[ << % " + item.Caption + "]";
                    mdxde2.Caption = "<< % " + item.Caption;

                    mdxde2.Code = item.UniqueName;

                    mdxde2.WithCode = "MEMBER" + vbCrLf + item.Hierarchy.UniqueName + ".[ << % " + item.Caption + "]" + vbCrLf + "AS" + vbCrLf;
                    // The divisor refers to the Sub Total member that
                    // GenerateContribution_CreateMembersSubTotal registers only for sets after the
                    // first, so this expects more than one set.
                    mdxde2.WithCode += "'" + vbCrLf + item.UniqueName + vbCrLf + "/" + vbCrLf + "(" + ((setElements[setElements.Count - 1]).Hierarchy.UniqueName + ".[Sub Total]," + item.UniqueName) + ")";
                    mdxde2.WithCode += vbCrLf + "'" + vbCrLf + "," + vbCrLf + "FORMAT_STRING  =  'Percent'" + vbCrLf;

                    mdxde2.Hierarchy = item.Hierarchy;
                    mdxde2.Dimension = item.Dimension;


                    // Each measure is stored right before its percentage member, so
                    // TempMeasuresCollection holds pairs in axis order.
                    TempMeasuresCollection.Add(item);
                    TempMeasuresCollection.Add(mdxde2);

                    withElements_ForAxes.Add(mdxde2);




                }
            }
        }

        /// <summary>
        /// Wraps each set element's code in a named set [TempSetAC n], numbered from 1 in
        /// collection order, so later expressions refer to the set by name instead of repeating its
        /// code.
        /// </summary>
        public void GenerateContribution_CreateTempSets(IMdxDesignCollection setElements)
        {

            int j = 1;
            MdxDesignElement mdxde;
            foreach (MdxDesignElement item in setElements)
            {
                mdxde = new MdxDesignElement();

                mdxde.Code = mdxde.UniqueName = "[TempSetAC " + j.ToString() + "]";
                // The text is the set definition only; the WITH keyword and separating commas are
                // not part of it.
                mdxde.WithCode = "SET" + vbCrLf + "[TempSetAC " + j.ToString() + "]" + vbCrLf + "AS" + vbCrLf + "'" + vbCrLf + item.Code + vbCrLf + "'";
                mdxde.Name = "[TempSetAC " + j.ToString() + "]";
                mdxde.Caption = "TempSetAC " + j.ToString();
                mdxde.Hierarchy = item.Hierarchy;
                mdxde.Dimension = item.Dimension;
                mdxde.Type = MdxDesignElementTypeEnum.MdxSelectWith;

                // TempMdxCollectionSets keeps the order of setElements, which the subtotal step
                // and the Generate chain rely on.
                TempMdxCollectionSets.Add(mdxde);


                // Registering the set in withElements_ForAxes adds its definition to the shared
                // list of WITH elements.
                withElements_ForAxes.Add(mdxde);
                j++;
            }
        }

        /// <summary>
        /// Turns each temp set into the element used in the Generate chain: the first stays the
        /// bare set name, each later one becomes the set plus an aggregate Sub Total member of its
        /// hierarchy.
        /// </summary>
        public void GenerateContribution_CreateMembersSubTotal()
        {

            MdxDesignElement mdxde;
            int ii = 0;

            MdxDesignElement mdxde2;
            foreach (MdxDesignElement temp1 in TempMdxCollectionSets)
            {
                mdxde2 = new MdxDesignElement();
                // The Sub Total member aggregates the whole temp set, e.g. [Store].[Region].[Sub
                // Total] defined as Aggregate([TempSetAC 2]).
                mdxde = CreateWithMember("Sub Total", temp1, "AGGREGATE");

                // For the first set (ii == 0) only the set name is used and its Sub Total member
                // is not registered.
                if (ii > 0)
                {
                    withElements_ForAxes.Add(mdxde);
                    // Example: for [TempSetAC 2] on [Store].[Region] the code becomes {[TempSetAC
                    // 2], [Store].[Region].[Sub Total]}, split by line breaks.
                    mdxde2.Code = "{" + vbCrLf + temp1.UniqueName + vbCrLf + "," + mdxde.UniqueName + vbCrLf + "}";
                    mdxde2.UniqueName = temp1.UniqueName + vbCrLf + "," + mdxde.UniqueName;
                }
                else
                {
                    mdxde2.Code = temp1.UniqueName;
                    mdxde2.UniqueName = temp1.UniqueName;
                }


                mdxde2.Hierarchy = temp1.Hierarchy;
                mdxde2.Dimension = temp1.Dimension;


                // One entry is added per temp set, so TempMdxCollection lines up index for index
                // with TempMdxCollectionSets.
                TempMdxCollection.Add(mdxde2);

                ii++;

            }
        }


        /// <summary>
        /// Builds an element for a calculated member named WithMemberName on mde's hierarchy; Code
        /// and UniqueName hold the member reference and WithCode its definition over mde.Code.
        /// </summary>
        public MdxDesignElement CreateWithMember(string WithMemberName, MdxDesignElement mde, string withType)
        {

            MdxDesignElement destination_element = new MdxDesignElement();

            // Example: "Sub Total" on hierarchy [Store].[Region] gives [Store].[Region].[Sub
            // Total].
            destination_element.Code = destination_element.UniqueName = mde.Hierarchy.UniqueName + ".[" + WithMemberName + "]";
            destination_element.Caption = WithMemberName;
            destination_element.WithCode = CreateWithMemberMDX(WithMemberName, mde.Hierarchy.UniqueName, mde.Code, withType, "");
            destination_element.ResultType = MdxDesignElementTypeEnum.ResultMember;
            destination_element.Type = MdxDesignElementTypeEnum.CubeMember;
            destination_element.Hierarchy = mde.Hierarchy;
            destination_element.Dimension = mde.Dimension;

            return destination_element;
        }


        /// <summary>
        /// Returns the definition of a calculated member or named set without the WITH keyword or a
        /// trailing comma; callers add separators themselves.
        /// </summary>
        public string CreateWithMemberMDX(string WithMemberName, string hName, string expression, string withType, string formatAndSolveorder)
        {
            string ActualMemberSet = "";


            ActualMemberSet = "MEMBER" + vbCrLf + hName + ".[" + WithMemberName + "]" + vbCrLf + "AS" + vbCrLf;

            // Only the exact spellings "AGGREGATE" and "aggregate" select the Aggregate wrapper;
            // "Aggregate" or any other casing falls to the plain-expression branch.
            if (withType == "AGGREGATE" || withType == "aggregate")
            {
                ActualMemberSet += "'" + vbCrLf + "Aggregate" + vbCrLf + "(" + vbCrLf + expression + vbCrLf + ")" + vbCrLf + "'";
            }
            else if (withType == "SET")
            {
                // For "SET" the member header is replaced, so hName is ignored and the result
                // declares a named set [WithMemberName].
                ActualMemberSet = "SET" + vbCrLf + "[" + WithMemberName + "]" + vbCrLf + "AS" + vbCrLf;
                ActualMemberSet += "'" + vbCrLf + expression + vbCrLf + "'";
            }
            else
            {
                // Any other withType uses the expression unchanged as the member's value.
                ActualMemberSet += "'" + vbCrLf + expression + vbCrLf + "'";
            }


            // formatAndSolveorder is appended verbatim after the closing quote, so it must bring
            // its own leading separator, e.g. a comma and line break before FORMAT_STRING.
            ActualMemberSet += formatAndSolveorder;

            return ActualMemberSet;

        }

        /// <summary>
        /// Returns only the value expression that CreateWithMemberMDX would quote, without a MEMBER
        /// or SET header, for use inline.
        /// </summary>
        public string CreateWithMemberMDXwithoutDeclaration(string WithMemberName, string hName, string expression, string withType)
        {
            string ActualMemberSet = "";

            // As above, only "AGGREGATE" and "aggregate" wrap the expression in Aggregate(...);
            // "SET" and every other type return it unchanged.
            if (withType == "AGGREGATE" || withType == "aggregate")
            {
                ActualMemberSet += "Aggregate" + vbCrLf + "(" + vbCrLf + expression + vbCrLf + ")";
            }
            else if (withType == "SET")
            {
                ActualMemberSet += expression;
            }
            else
            {
                ActualMemberSet += expression;
            }

            return ActualMemberSet;

        }

        /// <summary>
        /// Generates the generate.
        /// </summary>
        /// <param name="setElements">The set elements.</param>
        /// <param name="useNestedMethod">if set to <c>true</c> [use nested method].</param>
        /// <returns></returns>
        public MdxDesignElement GenerateGenerate(IMdxDesignCollection setElements, bool useNestedMethod)
        {
            int i = 0;
            MdxDesignElement mdxde, mdxde1;
            // Needs at least two elements because indices 0 and 1 are read; the first call uses a
            // CrossJoin depth of 1.
            mdxde = mdxde1 = GenerateGenerateFunction(setElements, setElements[0], setElements[1], i + 1);

            i = i + 2;

            // Each further element wraps the previous result in a new Generate whose CrossJoin
            // depth equals the element's index, so the current members of all earlier hierarchies
            // are carried along.
            while (i < setElements.Count)
            {
                mdxde = GenerateGenerateFunction(setElements, mdxde1, setElements[i], i);
                mdxde1 = mdxde;
                i++;
            }

            return mdxde;
        }


        /// <summary>
        /// Builds Generate(m1, ...) whose second argument cross joins the current members of the
        /// first i hierarchies of setElements with m2; i sets how many CrossJoin calls are opened.
        /// </summary>
        private MdxDesignElement GenerateGenerateFunction(IMdxDesignCollection setElements, MdxDesignElement m1, MdxDesignElement m2, int i)
        {
            int j = 0;
            int i1 = 0;
            string mdx2 = "";


            string mdx1 = "Generate" + vbCrLf + "(";

            OlapCollection<MdxDesignElement> targetElements = null;

            //Create a new Generate
            mdx1 += vbCrLf + m1.Code + vbCrLf + ", ";

            //Create Crossjoin functions
            for (j = 0; j < i; j++)
            {
                // i CrossJoin calls are opened here, and the branches below close exactly i of
                // them.
                mdx1 += vbCrLf + "CrossJoin" + vbCrLf + "(";
            }

            // With i == 1 the result is Generate(m1, CrossJoin({H.CurrentMember}, m2)), taking H
            // from m1, which is setElements[0] on the first call.
            if (i == 1)
            {
                mdx2 += vbCrLf + "{";
                mdx2 += vbCrLf + m1.Hierarchy.UniqueName + ".CurrentMember";
                mdx2 += vbCrLf + "}";

                mdx2 += vbCrLf + ",";

                mdx2 += vbCrLf + m2.Code;
                mdx2 += vbCrLf + ")";

            }
            else
            {
                // For i >= 2 the current members of setElements[0] and [1] form the innermost
                // CrossJoin, each index from 2 to i - 1 adds one more level, and m2 in braces is
                // joined last, giving 1 + (i - 2) + 1 = i closing parentheses.
                mdx2 += vbCrLf + "{";
                mdx2 += vbCrLf + setElements[0].Hierarchy.UniqueName + ".CurrentMember";
                mdx2 += vbCrLf + "}";

                mdx2 += vbCrLf + ",";

                mdx2 += vbCrLf + "{";
                mdx2 += vbCrLf + setElements[1].Hierarchy.UniqueName + ".CurrentMember";
                mdx2 += vbCrLf + "}";
                mdx2 += vbCrLf + ")";

                for (i1 = 2; i1 < i; i1++)
                {
                    mdx2 += vbCrLf + ",";
                    mdx2 += vbCrLf + "{";
                    mdx2 += vbCrLf + setElements[i1].Hierarchy.UniqueName + ".CurrentMember";
                    mdx2 += vbCrLf + "}";
                    mdx2 += vbCrLf + ")";

                }

                mdx2 += vbCrLf + ",";
                mdx2 += vbCrLf + "{";
                mdx2 += vbCrLf + m2.Code;
                mdx2 += vbCrLf + "}";
                mdx2 += vbCrLf + ")";
            }

            mdx1 += mdx2;

            // Closes the Generate call opened at the start.
            mdx1 += vbCrLf + ")";

            // Target holds both operands, m1 first.
            targetElements = new OlapCollection<MdxDesignElement>();
            targetElements.Add(m1);
            targetElements.Add(m2);


            return new MdxDesignElement(MdxDesignElementTypeEnum.CubeRangeMember, mdx1)
            {
                Target = targetElements
            };


        }


        /// <summary>
        /// Generates the cross join_ standard.
        /// </summary>
        /// <param name="setElements">The set elements.</param>
        /// <returns></returns>
        private MdxDesignElement GenerateCrossJoin_Standard(IMdxDesignCollection axisElements, IMdxDesignCollection setElements)
        {

            // GenerateTuple's code is appended straight after the keyword, so it supplies the
            // CrossJoin argument list.
            MdxDesignElement mde = GenerateTuple(axisElements, setElements, true);

            return new MdxDesignElement(MdxDesignElementTypeEnum.CubeRangeMember, "CrossJoin" + mde.Code)
            {
                Target = setElements
            };

        }

        /// <summary>
        /// Generates the cross join_ nested.
        /// </summary>
        /// <param name="setElements">The set elements.</param>
        /// <returns></returns>
        private MdxDesignElement GenerateCrossJoin_Nested(IOlapCollection<MdxDesignElement> setElements)
        {
            int i = 0;
            MdxDesignElement mdxde, mdxde1;
            // Builds a left-nested chain: A, B, C gives CrossJoin(CrossJoin(A, B), C). Needs at
            // least two elements, since indices 0 and 1 are read.
            mdxde = mdxde1 = GenerateCrossJoinFunction(setElements[0], setElements[1]);

            i = i + 2;
            while (i < setElements.Count)
            {
                mdxde = GenerateCrossJoinFunction(mdxde1, setElements[i]);
                mdxde1 = mdxde;
                i++;
            }

            return mdxde;

        }



        /// <summary>
        /// Hierarchies the MDX design element.
        /// </summary>
        /// <param name="axisElements">The axis elements.</param>
        /// <param name="H1">The h1.</param>
        /// <param name="Hmdx">The HMDX.</param>
        /// <param name="hierarchyFunctions">The hierarchy functions.</param>
        private void HierarchyMdxDesignElement(IMdxDesignCollection axisElements, Hierarchy H1, string Hmdx, IMdxDesignCollection hierarchyFunctions)
        {


            // Drops the trailing vbCrLf and comma that GenerateHierarchiesMdxExpressions leaves
            // after the last member, provided vbCrLf is two characters; Hmdx must hold at least
            // one member.
            Hmdx = Hmdx.Substring(0, Hmdx.Length - 3);


            MdxDesignElement mde = new MdxDesignElement();

            // The braced member list becomes Code, UniqueName and Caption of the element, e.g.
            // {[A].[x], [A].[y]} with line breaks.
            Hmdx = "{" + vbCrLf + Hmdx + vbCrLf + "}";

            mde.UniqueName = Hmdx;
            mde.Code = Hmdx;
            mde.Caption = Hmdx;
            mde.Hierarchy = H1;
            mde.Dimension = H1.Dimension;


            // Created here only if missing; GenerateHierarchiesMdxExpressions resets it before its
            // loop, so on that path each call adds to the same collection.
            if (HierarchyMdxCollection == null)
                HierarchyMdxCollection = new MdxDesignCollection();

            //1. Apply functions
            if (Hmdx != "{}" && hierarchyFunctions != null && hierarchyFunctions.Count > 0)
            {

                MdxDesignElement mde2 = null;

                // Every function in hierarchyFunctions is applied in order, each wrapping the
                // result of the one before; unlike Generate_ApplyHierarchyFunctions there is no
                // hierarchy_un check.
                for (int i = 0; i < hierarchyFunctions.Count; i++)
                {
                    mde2 = ((MdxDesignElement)(hierarchyFunctions[i]));

                    // A function's parameters travel in its ExtendedProperties under the keys
                    // numeric_set_tuple, value, order_expression and filter_expression.
                    mde = GenerateAxisFunction(mde2.Type, axisElements, mde, mde2.ExtendedProperties.GetValue<IMdxDesignCollection>("numeric_set_tuple"),
                        mde2.ExtendedProperties.GetValue<decimal>("value"),
                        mde2.ExtendedProperties.GetValue<string>("order_expression"), mde2.ExtendedProperties.GetValue<string>("filter_expression"));
                }
            }
            // The result is appended to the shared HierarchyMdxCollection rather than returned.
            HierarchyMdxCollection.Add(mde);








        }
        /// <summary>
        /// Same chaining as HierarchyMdxDesignElement, but Hmdx is used as given without trim or
        /// braces, only functions whose hierarchy_un matches H1 are applied, and the result is
        /// returned instead of stored.
        /// </summary>
        private MdxDesignElement Generate_ApplyHierarchyFunctions(IMdxDesignCollection axisElements, Hierarchy H1, string Hmdx, IMdxDesignCollection hierarchyFunctions)
        {

            MdxDesignElement mde = new MdxDesignElement(MdxDesignElementTypeEnum.MdxOperationDrillDownMember, Hmdx);
            mde.UniqueName = Hmdx;
            mde.Caption = Hmdx;
            mde.Hierarchy = H1;
            mde.Dimension = H1.Dimension;

            //1. Apply functions
            if (Hmdx != "{}" && hierarchyFunctions != null && hierarchyFunctions.Count > 0)
            {

                MdxDesignElement mde2 = null;

                for (int i = 0; i < hierarchyFunctions.Count; i++)
                {
                    mde2 = (MdxDesignElement)hierarchyFunctions[i];

                    // The hierarchy_un property ties each function to one hierarchy, so functions
                    // for other hierarchies are skipped.
                    if (H1.UniqueName == mde2.ExtendedProperties.GetValue<string>("hierarchy_un"))
                    {
                        // Passing mde back in makes each matching function wrap the output of the
                        // previous one.
                        mde = GenerateHierarchyFunction(mde2.Type, axisElements, mde,
                            mde2.ExtendedProperties.GetValue<IMdxDesignCollection>("numeric_set_tuple"),
                            mde2.ExtendedProperties.GetValue<decimal>("value"), mde2.ExtendedProperties.GetValue<string>("order_expression"),
                            mde2.ExtendedProperties.GetValue<string>("filter_expression"), H1.UniqueName, mde2, null);
                    }
                }
            }

            return mde;
        }






        /// <summary>
        /// Generates the hierarchies MDX expressions.
        /// </summary>
        /// <param name="axisElements">The axis elements.</param>
        /// <param name="setElements">The set elements.</param>
        /// <param name="hierarchyFunctions">The hierarchy functions.</param>
        private void GenerateHierarchiesMdxExpressions(IMdxDesignCollection axisElements, IOlapCollection<MdxDesignElement> setElements, IMdxDesignCollection hierarchyFunctions)
        {
            string hName = "";
            bool existsRecords = false;
            string members = "";
            int start = 0;
            int recordsIncluded = 0;


            // Rebuilt on every call and filled with one braced member set per hierarchy that has
            // included members.
            HierarchyMdxCollection = new MdxDesignCollection();


            // Expects setElements grouped by hierarchy in the same order as
            // setElements.Hierarchies; start carries the scan position from one hierarchy's run to
            // the next.
            for (int i = 0; i < setElements.Hierarchies.Count; i++)
            {
                hName = setElements.Hierarchies[i].UniqueName;


                for (int j = start; j < setElements.Count; j++)
                {
                    if (setElements[j].Hierarchy.UniqueName == hName)
                    {
                        existsRecords = true;

                        // Only elements marked Included become members; each is followed by vbCrLf
                        // and a comma, which HierarchyMdxDesignElement trims from the end.
                        if (setElements[j].Included)
                        {
                            members += setElements[j].UniqueName + vbCrLf + ",";
                            recordsIncluded++;
                        }
                    }
                    else
                    {
                        // The first element of another hierarchy ends the current run; if it had
                        // included members, the set is emitted, the next hierarchy's scan resumes
                        // at this element and the counters reset.
                        if (existsRecords && recordsIncluded > 0)
                        {
                            HierarchyMdxDesignElement(axisElements, setElements.Hierarchies[i], members, hierarchyFunctions);
                            start = j;
                            recordsIncluded = 0;

                            existsRecords = false;
                            members = "";
                            break;
                        }
                    }
                }


                // Handles a run that reaches the end of setElements. Example: A1 (H1, included),
                // A2 (H1, excluded), B1 (H2, included) gives {A1} for H1 when B1 is met and {B1}
                // for H2 here; a run with no included element emits nothing.
                if (existsRecords && recordsIncluded > 0)
                {
                    HierarchyMdxDesignElement(axisElements, setElements.Hierarchies[i], members, hierarchyFunctions);
                }
            }
        }





        /// <summary>
        /// Generates the cross join function for recursive queries.
        /// </summary>
        /// <param name="m1">The m1.</param>
        /// <param name="m2">The m2.</param>
        /// <returns></returns>
        private MdxDesignElement GenerateCrossJoinFunction(MdxDesignElement m1, MdxDesignElement m2)
        {
            // Builds CrossJoin(m1, m2) from the operands' code; GenerateCrossJoin_Nested feeds its
            // previous result back in as m1.
            string mdx = "CrossJoin" + vbCrLf + "(" + vbCrLf + m1.Code + vbCrLf + ", " + vbCrLf + m2.Code + vbCrLf + ")";

            OlapCollection<MdxDesignElement> targetElements = new OlapCollection<MdxDesignElement>();
            targetElements.Add(m1);
            targetElements.Add(m2);

            return new MdxDesignElement(MdxDesignElementTypeEnum.CubeRangeMember, mdx)
            {
                Target = targetElements
            };
        }

        #endregion


    }
}
