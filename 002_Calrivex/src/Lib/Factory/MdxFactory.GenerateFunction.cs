/*
 * Turns designer selections into MDX expression elements for a select statement. The public
 * GenerateFunction overloads build a numeric tuple from a measure or from tuple elements. They
 * then build a set expression, which is one of three things: the initiating element, a cross join
 * of the hierarchy groups made by GroupByHierarchy, or the literal text "{Set}". The internal
 * overload dispatches on the function type to a generator for that function. GroupByHierarchy
 * splits an axis into runs of consecutive elements from the same hierarchy and joins each run's
 * codes into one expression; as it goes, it also appends calculated-member and property elements
 * to axis lists shared across the partial class. The parallel-in-time generator returns the usual
 * result shape: an element whose Code names a calculated member and whose WithCode defines it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap;

namespace Calrivex.Lib.Factory
{
    public partial class MdxFactory
    {
        #region DESIGNER

        /// <summary>
        /// Returns one MdxDesignElement for each run of consecutive included elements that share a
        /// hierarchy, in input order. A hierarchy that appears again after another one starts a new
        /// run, so elements A1, A2, B1, A3 give three groups. axisElements is only passed on to
        /// Generate_ApplyHierarchyFunctions; the axis name is read from setElements. Nothing here
        /// clears the shared lists that this method appends to.
        /// </summary>
        private MdxDesignCollection GroupByHierarchy(IMdxDesignCollection axisElements, IOlapCollection<MdxDesignElement> setElements, bool useBrackets)
        {
            // Null or empty input yields an empty collection rather than null.
            if (setElements == null || setElements.Count == 0)
                return new MdxDesignCollection();

            // Axis name. "0" and "1" select the axis-specific shared lists and hierarchy functions
            // below, and "WHERE" shares the axis 1 calculated-member list. Any other name collects
            // neither calculated members nor properties.
            string dimension = setElements.ExtendedProperties.GetValue<string>(key: "name");

            // Each inner list is one run and becomes one output element.
            List<List<IOlapElement>> groupedElements = new List<List<IOlapElement>>();
            // The current run. Until the first run opens, this list is not held in
            // groupedElements, so anything added to it before then does not reach the output.
            List<IOlapElement> elements = new List<IOlapElement>();
            // Starts as a fresh Hierarchy rather than null, because a null prevHierarchy would
            // switch off the run check entirely.
            Hierarchy prevHierarchy = new Hierarchy();
            for (int i = 0; i < setElements.Count; i++)
            {
                //group by hierarchy elements
                if (prevHierarchy != null && setElements[i].Hierarchy != null && prevHierarchy.UniqueName != setElements[i].Hierarchy.UniqueName)
                {
                    // Only an included element opens a new run. An excluded element from a new
                    // hierarchy leaves the current run open and prevHierarchy unchanged, and an
                    // element with a null Hierarchy never opens a run.
                    if (setElements[i].Included)
                    {
                        elements = new List<IOlapElement>();
                        groupedElements.Add(elements);
                        prevHierarchy = setElements[i].Hierarchy;

                        // When contribution on axis 1 is active and the new run is the measures
                        // hierarchy of axis 0, the run is filled from TempMeasuresCollection
                        // instead of from the axis's own measures. ToUpper makes the [Measures]
                        // test case-insensitive.
                        if (dimension == "0" && IsContributionAxis1Active && setElements[i].Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]")
                            && TempMeasuresCollection != null && TempMeasuresCollection.Count > 0)
                        {
                            foreach (MdxDesignElement tempMeasure in TempMeasuresCollection)
                            {
                                // Overwrites Code on the shared TempMeasuresCollection items, so
                                // the joined set names each temporary measure by its UniqueName.
                                tempMeasure.Code = tempMeasure.UniqueName;
                                elements.Add(tempMeasure);
                            }
                        }
                    }
                }
                if (setElements[i].Included)
                {
                    // Same test as above. While the temporary measures are used, the axis's own
                    // included measures add no calculated members, no properties and no run
                    // entries, which is why this branch is empty.
                    if (dimension == "0" && IsContributionAxis1Active && setElements[i].Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]")
                        && TempMeasuresCollection != null && TempMeasuresCollection.Count > 0)
                    {
                    }
                    else
                    {
                        //prepare with members
                        if (!string.IsNullOrEmpty(value: setElements[i].WithCode))
                        {
                            // A non-empty WithCode carries a calculated-member definition, so the
                            // element is queued on its axis's list, with WHERE going to the axis 1
                            // list. The element still goes on to the property or run handling
                            // below.
                            if (dimension == "0")
                            {
                                withElements_Axis0.Add(element: setElements[i]);
                            }
                            else if (dimension == "1")
                            {
                                withElements_Axis1.Add(element: setElements[i]);
                            }
                            else if (dimension == "WHERE")
                            {
                                withElements_Axis1.Add(element: setElements[i]);
                            }
                        }


                        //prepare properties
                        if (setElements[i].Target != null && setElements[i].Target is OlapElementProperty)
                        {
                            // Elements whose Target is an OlapElementProperty go to the axis
                            // property lists instead of the run. On any axis other than "0" or "1"
                            // they are dropped from the output.
                            if (dimension == "0")
                            {
                                properties_Axis0.Add(element: setElements[i]);
                            }
                            else if (dimension == "1")
                            {
                                properties_Axis1.Add(element: setElements[i]);
                            }
                        }
                        else
                        {
                            // A plain included element joins the current run.
                            elements.Add(item: setElements[i]);
                        }
                    }
                }

            }


            MdxDesignCollection finalElements = new MdxDesignCollection();
            MdxDesignElement expression = null;
            string enclosingString = string.Empty;
            string closingString = string.Empty;
            // Brackets turn each run into an MDX set literal; without them the codes are only
            // joined. GenerateFunction asks for brackets only on axes "0" and "1".
            if (useBrackets)
            {
                enclosingString = "{\r\n";
                closingString = "\r\n}";
            }
            for (int b = 0; b < groupedElements.Count; b++)
            {
                elements = groupedElements[index: b];
                string code = string.Empty;
                // The type stays MdxOperationManage only for an empty run or for a run of exactly
                // one element whose ResultType is ResultMember. Any non-member element, or a
                // second element, makes it MdxOperationDrillDownMember.
                MdxDesignElementTypeEnum expType = MdxDesignElementTypeEnum.MdxOperationManage;
                foreach (IOlapElement m in elements)
                {
                    // Each code is followed by the separator "\r\n,", and the last one is trimmed
                    // below. The cast on the next line requires every element to be an
                    // MdxDesignElement.
                    code += m.Code + "\r\n,";
                    MdxDesignElement element = (MdxDesignElement)m;
                    if (element.ResultType != MdxDesignElementTypeEnum.ResultMember)
                    {
                        expType = MdxDesignElementTypeEnum.MdxOperationDrillDownMember;
                    }
                }
                if (elements.Count > 1)
                    expType = MdxDesignElementTypeEnum.MdxOperationDrillDownMember;

                // Each element adds at least the three separator characters, so Length > 2 means
                // the run is non-empty, and the last three characters (the trailing "\r\n,") are
                // cut. For codes [A] and [B] with brackets, "[A]\r\n,[B]\r\n," becomes
                // "{\r\n[A]\r\n,[B]\r\n}".
                if (code.Length > 2)
                {
                    code = enclosingString + code.Substring(startIndex: 0, length: code.Length - 3) + closingString;
                }
                else
                {
                    // An empty run gives "{\r\n\r\n}" with brackets, or an empty string without
                    // them.
                    code = enclosingString + closingString;
                }
                expression = new MdxDesignElement(type: expType, code: code);
                // Target is the whole input collection, not the run, so every group points back to
                // the same source set.
                expression.Target = setElements;
                if (elements.Count > 0)
                {
                    // Hierarchy and Dimension come from the run's first element. An empty run
                    // leaves them unset and skips the hierarchy functions.
                    expression.Hierarchy = elements[index: 0].Hierarchy;
                    expression.Dimension = elements[index: 0].Dimension;

                    //check if there is a need for ApplyHierarchyFunctions for the group
                    if (useBrackets)
                    {
                        // Axis-level hierarchy functions from mdxStructure wrap the bracketed set.
                        // The call returns a new element, so Hierarchy and Dimension are copied
                        // onto it again from the run's first element.
                        if (dimension == "0" && mdxStructure != null && mdxStructure.Axis0HierarchyFunctions != null && mdxStructure.Axis0HierarchyFunctions.Count > 0)
                        {
                            expression = Generate_ApplyHierarchyFunctions(axisElements, H1: expression.Hierarchy, expression.Code, hierarchyFunctions: mdxStructure.Axis0HierarchyFunctions);
                            expression.Hierarchy = elements[index: 0].Hierarchy;
                            expression.Dimension = elements[index: 0].Dimension;
                        }
                        else if (dimension == "1" && mdxStructure != null && mdxStructure.Axis1HierarchyFunctions != null && mdxStructure.Axis1HierarchyFunctions.Count > 0)
                        {
                            // Same as axis 0, using the axis 1 hierarchy functions.
                            expression = Generate_ApplyHierarchyFunctions(axisElements, H1: expression.Hierarchy, expression.Code, hierarchyFunctions: mdxStructure.Axis1HierarchyFunctions);
                            expression.Hierarchy = elements[index: 0].Hierarchy;
                            expression.Dimension = elements[index: 0].Dimension;
                        }
                    }
                }
                // Assigned after the hierarchy functions, so the type derived from the run
                // replaces whatever the wrapping element carried.
                expression.ResultType = expType;
                finalElements.Add(element: expression);
            }


            return finalElements;
        }

        /// <summary>
        /// Generates MdxDesignElement for Select Statement.
        /// </summary>
        /// <param name="generateSetExpression">should the script be executed  
        /// with a set expresion or send a function without a set expression </param>
        /// <param name="functionType"> Mdx Function to create</param>
        /// <param name="axisElements">Axis Elements to pass to the function </param>   
        /// <param name="m">Accepts the Measure and passess to Function Generator</param>
        /// <param name="value">Accepts a decmial value</param>
        /// <param name="orderExpression">Accepts the OrderExpression value to  
        /// be used forOrder Hierarchy function</param>
        /// <param name="filterExpression">Accepts the filter expression to 
        /// be used for the Filter function</param>
        /// <returns>MdxDesignElement</returns>
        public MdxDesignElement GenerateFunction(bool generateSetExpression, MdxDesignElementTypeEnum functionType, IMdxDesignCollection axisElements, Measure m,
            object value, string orderExpression, string filterExpression, string hierarchyUniquename, MdxDesignCollection SelectedElements)
        {
            // The measure becomes the only tuple element. functionTemplate is passed as null, so
            // generators that use a template get none from this overload.
            MdxDesignCollection tupleElements = new MdxDesignCollection();
            tupleElements.Add(element: new MdxDesignElement(target: m));

            return GenerateFunction(generateSetExpression, functionType, axisElements, tupleElements,
                value, orderExpression, filterExpression, hierarchyUniquename, functionTemplate: null, SelectedElements: SelectedElements);
        }
        /// <summary>
        /// Builds the numeric tuple from tupleElements without brackets, builds the set expression
        /// according to generateSetExpression, and hands both to the dispatching overload. The axis
        /// name defaults to empty, and in that case GroupByHierarchy runs without brackets.
        /// </summary>
        public MdxDesignElement GenerateFunction(bool generateSetExpression, MdxDesignElementTypeEnum functionType, IMdxDesignCollection axisElements, IMdxDesignCollection tupleElements,
            object value, string orderExpression, string filterExpression, string hierarchyUniquename, MdxDesignElement functionTemplate, MdxDesignCollection SelectedElements)
        {
            MdxDesignElement tupleExpression = GenerateTuple(axisElements, tupleElements, userBrackets: false);
            MdxDesignElement setExpression;
            string dimension = axisElements.ExtendedProperties.GetValue(key: "name", defaultValue: string.Empty);
            if (generateSetExpression)
            {
                // Function types of the element group (after ElementFunction, before MdxOperation
                // in the enum) act on the initiating element alone. Every other type acts on the
                // cross join of the axis groups. This relies on the enum order.
                if (functionType > MdxDesignElementTypeEnum.ElementFunction && functionType < MdxDesignElementTypeEnum.MdxOperation)
                {
                    // Element functions act on InitiatorElement, wrapped as an included element.
                    setExpression = new MdxDesignElement(target: InitiatorElement, included: true);
                }
                else
                {
                    // Other types act on the whole axis. GroupByHierarchy yields one element per
                    // hierarchy run and fills the shared calculated-member and property lists;
                    // GenerateCrossJoin then combines the runs using its nested method.
                    setExpression = GenerateCrossJoin(
                    axisElements,
                    setElements: GroupByHierarchy(axisElements, setElements: axisElements, useBrackets: (dimension == "0" || dimension == "1")),  //only useBrackets if Axis0 or Axis1
                    useNestedMethod: true);
                }
            }
            else
            {
                // Without a set expression, the set is the literal text "{Set}" in Code,
                // UniqueName and Caption, so the function is generated against that text instead
                // of a real set.
                setExpression = new MdxDesignElement(type: MdxDesignElementTypeEnum.MdxOperationDrillDownMember);
                setExpression.Code = "{Set}";
                setExpression.UniqueName = "{Set}";
                setExpression.Caption = "{Set}";
            }

            return GenerateFunction(functionType, axisElements, setExpression, tupleExpression, tupleElements,
                value, orderExpression, filterExpression, hierarchyUniquename, functionTemplate, SelectedElements);
        }

        /// <summary>
        /// Converts value to decimal and routes functionType to its generator. It throws
        /// NotImplementedException when the type has no case or when the generator returns null. A
        /// null value gives p = 0, and a value that Convert.ToDecimal cannot convert throws before
        /// any generator runs.
        /// </summary>
        internal MdxDesignElement GenerateFunction(MdxDesignElementTypeEnum functionType, IMdxDesignCollection axisElements,
            MdxDesignElement setExpression, MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, object value, string orderExpression, string filterExpression,
            string hierarchyUniquename, MdxDesignElement functionTemplate, MdxDesignCollection SelectedElements)
        {
            MdxDesignElement result = null;
            decimal newValue = 0;
            if (value != null)
                newValue = Convert.ToDecimal(value: value);

            switch (functionType)
            {

                // The Best cases share GenerateFunction_TopBottom with the Worst cases further
                // down. functionType is the only argument that differs between them.
                case MdxDesignElementTypeEnum.AxisBestInPercent:
                case MdxDesignElementTypeEnum.AxisBestInSum:
                case MdxDesignElementTypeEnum.AxisBestN:
                case MdxDesignElementTypeEnum.HierarchyBestInPercent:
                case MdxDesignElementTypeEnum.HierarchyBestInSum:
                case MdxDesignElementTypeEnum.HierarchyBestN:
                case MdxDesignElementTypeEnum.ElementBestInPercent:
                case MdxDesignElementTypeEnum.ElementBestInSum:
                case MdxDesignElementTypeEnum.ElementBestN:
                    result = GenerateFunction_TopBottom(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                // These cases pass filterExpression and functionTemplate in addition to the common
                // arguments.
                case MdxDesignElementTypeEnum.AxisFilter:
                case MdxDesignElementTypeEnum.AxisRemoveMembers:
                case MdxDesignElementTypeEnum.AxisIsolateMembers:
                case MdxDesignElementTypeEnum.HierarchyRemoveMembers:
                case MdxDesignElementTypeEnum.HierarchyIsolateMembers:
                case MdxDesignElementTypeEnum.HierarchyFilter:
                case MdxDesignElementTypeEnum.ElementRemoveMembers:
                case MdxDesignElementTypeEnum.ElementIsolateMembers:
                case MdxDesignElementTypeEnum.ElementFilter:
                    result = GenerateFunction_Filter_Remove_Isolate(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, filterExpression: filterExpression, hierarchyUniquename: hierarchyUniquename, functionTemplate: functionTemplate);
                    break;

                case MdxDesignElementTypeEnum.AxisFirstN:
                case MdxDesignElementTypeEnum.AxisLastN:
                case MdxDesignElementTypeEnum.AxisItemN:
                case MdxDesignElementTypeEnum.HierarchyFirstN:
                case MdxDesignElementTypeEnum.HierarchyLastN:
                case MdxDesignElementTypeEnum.HierarchyItemN:
                case MdxDesignElementTypeEnum.ElementFirstN:
                case MdxDesignElementTypeEnum.ElementLastN:
                case MdxDesignElementTypeEnum.ElementItemN:
                    result = GenerateFunction_Head_Tail(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                // Only the order cases receive orderExpression.
                case MdxDesignElementTypeEnum.AxisOrder:
                case MdxDesignElementTypeEnum.AxisOrderByHierarchy:
                case MdxDesignElementTypeEnum.HierarchyOrder:
                case MdxDesignElementTypeEnum.HierarchyOrderByHierarchy:
                case MdxDesignElementTypeEnum.HierarchyOrderByAlphabet:
                case MdxDesignElementTypeEnum.ElementOrder:
                case MdxDesignElementTypeEnum.ElementOrderByAlphabet:
                case MdxDesignElementTypeEnum.ElementOrderByHierarchy:
                    result = GenerateFunction_Order_Hierarchy(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, orderExpression: orderExpression, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.AxisWorstInPercent:
                case MdxDesignElementTypeEnum.AxisWorstInSum:
                case MdxDesignElementTypeEnum.AxisWorstN:
                case MdxDesignElementTypeEnum.HierarchyWorstN:
                case MdxDesignElementTypeEnum.HierarchyWorstInPercent:
                case MdxDesignElementTypeEnum.HierarchyWorstInSum:
                case MdxDesignElementTypeEnum.ElementWorstN:
                case MdxDesignElementTypeEnum.ElementWorstInPercent:
                case MdxDesignElementTypeEnum.ElementWorstInSum:
                    result = GenerateFunction_TopBottom(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.AxisWithoutEmpties:
                case MdxDesignElementTypeEnum.HierarchyWithoutEmpties:
                case MdxDesignElementTypeEnum.ElementWithoutEmpties:
                    result = GenerateFunction_NonEmpty(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.HierarchyDrillDownLevel:
                case MdxDesignElementTypeEnum.ElementFunctionDescendants:
                case MdxDesignElementTypeEnum.ElementFunctionDrillDownLevel:
                case MdxDesignElementTypeEnum.MdxOperationDrillDownLevel:
                    // The same generator also handles MdxOperationDrillUpLevel below, and
                    // functionType is passed through so the two can be told apart.
                    result = GenerateFunction_DrillDownLevel(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.MdxOperationDrillDownMember:
                    result = GenerateFunction_DrillDownMember(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.MdxOperationDrillDownSet:
                    result = GenerateFunction_DrillDownSet(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.MdxOperationDrillUpSet:
                    result = GenerateFunction_DrillUpSet(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.MdxOperationDrillUpMember:
                    result = GenerateFunction_DrillUpMember(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                // Drill-up by level goes to the drill-down level generator, with functionType
                // passed along.
                case MdxDesignElementTypeEnum.MdxOperationDrillUpLevel:
                    result = GenerateFunction_DrillDownLevel(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.AxisContribution:
                case MdxDesignElementTypeEnum.AxisGenerate:
                    // Generate and contribution always receive null for the filter and the
                    // hierarchy name, whatever the caller supplied.
                    result = GenerateFunction_Generate(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, filterExpression: null, hierarchyUniquename: null);
                    break;

                case MdxDesignElementTypeEnum.HierarchyParalleTimeElements:
                case MdxDesignElementTypeEnum.ElementParalleTimeElements:
                    result = GenerateFunction_ParalleTimeElements(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.HierarchyVisualTotals:
                    result = GenerateFunction_VisualTotals(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.ElementFunctionPrev:
                case MdxDesignElementTypeEnum.ElementFunctionNext:
                case MdxDesignElementTypeEnum.ElementFunctionFirstChild:
                case MdxDesignElementTypeEnum.ElementFunctionLastChild:
                case MdxDesignElementTypeEnum.ElementFunctionChildren:
                case MdxDesignElementTypeEnum.ElementFunctionFirstSibling:
                case MdxDesignElementTypeEnum.ElementFunctionLastSibling:
                case MdxDesignElementTypeEnum.ElementFunctionRangeFromLeft:
                case MdxDesignElementTypeEnum.ElementFunctionRangeFromRight:
                case MdxDesignElementTypeEnum.ElementFunctionParent:
                case MdxDesignElementTypeEnum.ElementFunctionAscendants:
                    // Member navigation functions, like Aggregate below, receive only
                    // functionType; the set, tuple, value and hierarchy name are not passed.
                    result = GenerateFunction_Member(functionType);
                    break;

                case MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueLevelUp:
                case MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueLevelUp:
                    result = GenerateFunction_MeasureLevelUp(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueYTD:
                case MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueYTD:
                case MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueMTD:
                case MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueMTD:
                case MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueQTD:
                case MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueQTD:
                case MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueWTD:
                case MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueWTD:
                    result = GenerateFunction_MeasureAccu_Avg(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime:
                    result = GenerateFunction_Measure_ParallelInTime(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.ElementAggregate:
                    result = GenerateFunction_Aggregate(functionType);
                    break;

                case MdxDesignElementTypeEnum.ElementCreateMember:
                    // For created members, filterExpression is passed as operatorBetweenMembers,
                    // and the selected elements come from SelectedElements.
                    result = GenerateFunction_CreateMember(functionType, functionTemplate: functionTemplate, SelectedElements: SelectedElements, operatorBetweenMembers: filterExpression);
                    break;
                case MdxDesignElementTypeEnum.ElementCreateSet:
                    result = GenerateFunction_CreateSet(functionType, functionTemplate: functionTemplate, SelectedElements: SelectedElements);
                    break;

                case MdxDesignElementTypeEnum.ElementFunctionParallelPeriods:
                    result = GenerateFunction_ParallelPeriods(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate:
                    result = GenerateFunction_PeriodsToDate(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.ElementFunctionLastPeriods:
                    result = GenerateFunction_LastPeriods(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.ElementFunctionLag:
                    result = GenerateFunction_Lag(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.HierarchyItem:
                case MdxDesignElementTypeEnum.ElementFunctionItem:
                    result = GenerateFunction_Item(functionType, setExpression: setExpression, numericExpression, tupleElements: tupleElements, p: newValue, hierarchyUniquename: hierarchyUniquename);
                    break;

                case MdxDesignElementTypeEnum.AxisExtract:
                    // Extract receives the axis itself and treats tupleElements as the hierarchies
                    // to remove; value and the expressions are not used.
                    result = GenerateFunction_Extract(axisElements, setExpression: setExpression, hierarchiesToRemove: tupleElements);
                    break;
                // Unlisted types leave result null and fall through to the exception below.
                default:
                    break;
            }

            //no generator available for this function type
            if (result == null) throw new NotImplementedException();
            return result;

        }

        /// <summary>
        /// Builds a calculated member on InitiatorElement that gives the change against the
        /// previous parallel period as a ratio: iif(prior &lt;&gt; 0, (current - prior) / prior,
        /// null). With current 120 and prior 100 the value is 0.2, shown as 20.00% when the percent
        /// format is added. A prior of 0 yields null instead of a division by zero. setExpression
        /// is not used.
        /// </summary>
        private MdxDesignElement GenerateFunction_Measure_ParallelInTime(MdxDesignElementTypeEnum functionType, MdxDesignElement setExpression,
            MdxDesignElement numericExpression, IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
            MdxDesignElement result = new MdxDesignElement(type: functionType, InitiatorElement);
            result.ResultType = MdxDesignElementTypeEnum.ResultSet;

            // Keeps the inputs on the result under fixed ExtendedProperties keys, next to the
            // generated code.
            result.ExtendedProperties.SetValue(key: "value", value: p);
            result.ExtendedProperties.SetValue(key: "numeric_set_tuple", value: tupleElements);
            result.ExtendedProperties.SetValue(key: "numeric_expression", value: numericExpression);
            result.ExtendedProperties.SetValue(key: "hierarchy_un", value: hierarchyUniquename);

            MdxDesignElement time_hierarcy = null;
            // The first tuple element from a Time dimension supplies ParallelPeriod's first
            // argument (its UniqueName) and the hierarchy whose CurrentMember is shifted. The code
            // below needs such an element to exist.
            foreach (MdxDesignElement m in tupleElements)
            {
                if (m.Dimension.Type == DimensionTypeEnum.Time)
                {
                    time_hierarcy = m;
                    break;
                }
            }

            string temp = InitiatorElement.UniqueName;
            // InitiatorElement must be an MdxDesignElement whose Target is a Measure, or these
            // casts throw. Only whether CurrentFormat is empty is used.
            string format = ((Measure)((MdxDesignElement)InitiatorElement).Target).CurrentFormat;

            // Replaces the ResultSet assigned above, because the function yields a single
            // calculated member.
            result.ResultType = MdxDesignElementTypeEnum.ResultMember;
            // Drops the closing bracket and appends the suffix inside it. For example
            // "[Measures].[Sales]" becomes "[Measures].[Sales (Parallel-In-Time)]".
            result.UniqueName = temp.Substring(0, temp.Length - 1) + " (Parallel-In-Time)]";

            // ParallelPeriod(level, 1, CurrentMember) is the member one period of that level back.
            // The tuples pair it, and the current member, with the initiating measure. The whole
            // expression is wrapped in single quotes with line breaks.
            string code = "'\r\niif((ParallelPeriod(" + time_hierarcy.UniqueName + ", 1, " + time_hierarcy.Hierarchy.UniqueName + ".CurrentMember), " + InitiatorElement.UniqueName + ") <> 0, "
                + "((" + time_hierarcy.Hierarchy.UniqueName + ".CurrentMember," + InitiatorElement.UniqueName + ") - "
                + "(ParallelPeriod(" + time_hierarcy.UniqueName + ", 1, " + time_hierarcy.Hierarchy.UniqueName + ".CurrentMember)," + InitiatorElement.UniqueName + "))/"
                + "(ParallelPeriod(" + time_hierarcy.UniqueName + ", 1, "
                + time_hierarcy.Hierarchy.UniqueName + ".CurrentMember) , " + InitiatorElement.UniqueName + "), null)" + "\r\n'";

            // Code refers to the member by name, while WithCode holds its MEMBER ... AS
            // definition. GroupByHierarchy queues elements with a non-empty WithCode on the axis
            // WITH lists.
            result.Code = result.UniqueName;
            result.WithCode = "MEMBER" + "\r\n" + result.UniqueName + "\r\n" + "AS" + "\r\n" + code;
            result.Caption = InitiatorElement.Caption + " (Parallel-In-Time)";
            if (!string.IsNullOrEmpty(format))
            {
                // When the measure has a format, a fixed percent format is used to match the ratio
                // the expression returns; the measure's own format string is not copied.
                result.WithCode += "\r\n,\r\nFORMAT_STRING = '#,##0.00%'";
            }
            return result;
        }

        #endregion

    }
}
