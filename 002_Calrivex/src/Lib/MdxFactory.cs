/*
 * Turns design collections for the WITH clause, the two axes, FROM, WHERE and cell properties into
 * MDX query text, and returns it as an MdxDesignElement whose Target holds the sub-elements it was
 * built from. GenerateSelect builds the whole query: it settles which MdxStructure the factory
 * holds, builds the axes, FROM and WHERE, then gathers the WITH elements and appends CELL
 * PROPERTIES. BuildFragment runs the same axis path for one axis and returns that axis's WITH part
 * and fragment. The methods share state through fields rather than parameters: the held structure,
 * the generate and contribution flags, the measure position and the per-part WITH collections.
 * FindFirstMeasure needs the structure to be set first, and GenerateAxis reads flags that
 * AxisFunctionsAnalyze has to set before it runs.
 */
using System;
using System.Windows;
using System.Linq;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Core;


        
namespace Calrivex.Lib
{
    namespace Factory
    {
        /// <summary>
        /// Base parse factory.
        /// </summary>
        public partial class MdxFactory
        {
            /// <summary>
            /// The object passed to the constructor; InitiatorHierarchy and InitiatorElement expose
            /// it only when it implements the matching interface.
            /// </summary>
            private Object initiator2;
            private MdxStructure mdxStructure;

            private MdxDesignElement firstMeasure;
            /// <summary>
            /// When true, GenerateAxis leaves out the trailing "ON n" so the axis text stands
            /// alone; only the editor overload of BuildFragment sets it, and it clears it again
            /// before returning.
            /// </summary>
            private bool doWeGenerateAxisForEditor = false;
            private bool generateAxis1Active = false;
            private bool generateAxis0Active = false;
            private bool contributionAxis1Active = false;
            /// <summary>
            /// The CRLF line break placed between every part of the generated MDX.
            /// </summary>
            private String vbCrLf = "\r\n";
            /// <summary>
            /// Holds where FindFirstMeasure last found a measure: "a0" for axis 0, "a1" for axis 1,
            /// "af" for the WHERE elements, or "none".
            /// </summary>
            private string measurePosition = "a0";
            MdxDesignCollection measureCollection = new MdxDesignCollection();

            /// <summary>
            /// WITH definitions grouped by the query part that produces them; GenerateSelect and
            /// BuildFragment join all five, in this order, after the caller's own WITH elements.
            /// </summary>
            private MdxDesignCollection withElements_ForAxes = new MdxDesignCollection();
            private MdxDesignCollection withElements_Axis0 = new MdxDesignCollection();
            private MdxDesignCollection withElements_Axis1 = new MdxDesignCollection();
            private MdxDesignCollection withElements_Where = new MdxDesignCollection();
            /// <summary>
            /// Entries written as DIMENSION PROPERTIES by GetDimensionPropertiesMdx; the axis 1
            /// list is used only when the axis name is "1".
            /// </summary>
            private MdxDesignCollection properties_Axis0 = new MdxDesignCollection();
            private MdxDesignCollection properties_Axis1 = new MdxDesignCollection();
            MdxDesignCollection TempMdxCollection = new MdxDesignCollection();
            MdxDesignCollection TempMdxCollection1 = new MdxDesignCollection();
            MdxDesignCollection TempMdxCollectionSets = new MdxDesignCollection();
            MdxDesignCollection TempMeasuresCollection = new MdxDesignCollection();
            MdxDesignCollection HierarchyMdxCollection = new MdxDesignCollection();
            MdxDesignCollection WhereHierarchyMdxCollection = new MdxDesignCollection();

            public MdxFactory(Object initiator)
            {
                initiator2 = initiator;
            }

            /// <summary>
            /// Returns the hierarchy of the initiator when it is an IHierarchyProvider, and null
            /// for any other initiator, including a null one.
            /// </summary>
            private IHierarchyProvider InitiatorHierarchy
            {
                get
                {
                    if (initiator2 is IHierarchyProvider)
                        return ((IHierarchyProvider)initiator2).Hierarchy;
                    else
                        return null;
                }
            }

            /// <summary>
            /// Returns the initiator cast to IOlapElement, or null when it is not one.
            /// </summary>
            private IOlapElement InitiatorElement
            {
                get
                {
                    if (initiator2 is IOlapElement)
                        return (IOlapElement)initiator2;
                    else
                        return null;
                }
            }




            /// <summary>
            /// Return MDX formula element ready to be added to the MDX formula collection.
            /// </summary>
            public MdxDesignElement Generate(string code)
            {
                // Wraps hand-written MDX as a Custom element, with no checks or changes to the
                // text.
                return new MdxDesignElement(MdxDesignElementTypeEnum.Custom, code);
            }

            /// <summary>
            /// Return MDX for the whole query.
            /// </summary>
            public MdxDesignElement GenerateSelect(MdxStructure mdx)
            {
                // The structure is stored before delegating, so the reference checks in the
                // overload below find the same collections and keep this structure, including its
                // cell properties.
                mdxStructure = mdx;
                return GenerateSelect(mdx.With, mdx.Axis0, mdx.Axis0Functions, mdx.Axis0HierarchyFunctions, mdx.Axis1, mdx.Axis1Functions, mdx.Axis1HierarchyFunctions, mdx.From, mdx.Where);

            }

            /// <summary>
            /// Return MDX for the whole query.
            /// </summary>
            public MdxDesignElement GenerateSelect(IMdxDesignCollection withElements, IMdxDesignCollection axis0Elements, IMdxDesignCollection axis0Functions, IMdxDesignCollection axis0HierarchyFunctions, IMdxDesignCollection axis1Elements, IMdxDesignCollection axis1Functions, IMdxDesignCollection axis1HierarchyFunctions, IMdxDesignCollection fromElements, IMdxDesignCollection whereElements)
            {
                string code = string.Empty;
                MdxDesignCollection target = new MdxDesignCollection();

                try
                {
                    // Only the Axis0, Axis1 and Where references are compared. When any of them
                    // differs, or no structure is held yet, a new structure is built from the
                    // arguments and fresh empty collections fill its remaining slots, so cell
                    // properties from an earlier structure are not carried over.
                    if (mdxStructure == null || !ReferenceEquals(mdxStructure.Axis0, axis0Elements) || !ReferenceEquals(mdxStructure.Axis1, axis1Elements) || !ReferenceEquals(mdxStructure.Where, whereElements))
                        mdxStructure = new MdxStructure(withElements, axis0Elements, axis0Functions, axis0HierarchyFunctions, axis1Elements, axis1Functions, axis1HierarchyFunctions, fromElements, whereElements, new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection());
                    // The axes, FROM and WHERE are generated before the WITH clause is assembled,
                    // so the WITH clause reads the per-part collections as they stand after that
                    // generation; GenerateSelectAxes also resets the two axis collections first.
                    var selectAxes = GenerateSelectAxes(axis0Elements, axis0Functions, axis0HierarchyFunctions, axis1Elements, axis1Functions, axis1HierarchyFunctions);
                    var from = GenerateSelectFrom(fromElements);
                    var where = GenerateSelectWhere(whereElements);

                    // The WITH clause starts with the caller's elements and then takes the
                    // per-part collections in a fixed order. The same order is used in
                    // BuildFragment, so both paths emit definitions in the same sequence.
                    IMdxDesignCollection withCollection = new MdxDesignCollection();
                    withCollection.AddRange(withElements);
                    withCollection.AddRange(withElements_ForAxes);
                    withCollection.AddRange(withElements_Axis0);
                    withCollection.AddRange(withElements_Axis1);
                    withCollection.AddRange(withElements_Where);


                    var withTarget = GenerateSelectWith(withCollection);
                    target.Add(withTarget);
                    target.Add(selectAxes);
                    target.Add(from);
                    target.Add(where);

                    // Text is built as WITH block, then "SELECT", then the axes and a CRLF, then
                    // FROM. For example, with no WITH code, one axis "X ON 0" and FROM code "F",
                    // the result is "\r\nSELECT\r\nX ON 0\r\nFROM \r\nF", because an empty WITH
                    // block still adds a CRLF.
                    code = withTarget.Code;
                    code += "SELECT" + vbCrLf;
                    code += selectAxes.Code + vbCrLf;
                    code += from.Code;
                    // WHERE code already starts with a CRLF, so adding one more here leaves a
                    // blank line before the WHERE keyword.
                    if (!String.IsNullOrEmpty(where.Code))
                        code += vbCrLf + where.Code;
                    // This reads mdxStructure instead of taking a parameter, so it reads the
                    // structure held by the factory, which is made to match the parameters
                    // at the start of this method.
                    var mdxCellProperties = GenerateCellProperties(mdxStructure.CellProperties);
                    if(mdxCellProperties!=null && !String.IsNullOrEmpty(mdxCellProperties.Code))
                       code += vbCrLf + vbCrLf + "CELL PROPERTIES" + vbCrLf + vbCrLf + mdxCellProperties.Code;
                }
                catch (Exception exception)
                {
                    // Any failure is handed to the dispatcher and not rethrown. Execution then
                    // continues to the return, which gives back the code and the target built up
                    // to the point of failure, and that may be empty.
                    RENDARA.DispatchException(new Exception("Failed to generate MDX.", exception), true);
                }

                // We create a return element and assign all sub elements as the Target collection.
                return new MdxDesignElement(MdxDesignElementTypeEnum.Mdx, code) { Target = target };
            }

            /// <summary>
            /// Return the WITH part and the MDX fragment of a single axis.
            /// </summary>
            public MdxDesignCollection BuildFragment(IMdxDesignCollection axisElements, IMdxDesignCollection axisFunctions, IMdxDesignCollection axisHierarchyFunctions)
            {
                // The single axis is placed in the Axis1 slot and every other slot gets an empty
                // collection, so FindFirstMeasure can only report "a1" or "none" here.
                mdxStructure = new MdxStructure(new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection(), axisElements, axisFunctions, axisHierarchyFunctions, new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection());
                string code = string.Empty;
                MdxDesignCollection target = new MdxDesignCollection();

                // Axis 0 is analysed with an empty collection, so its generate flag is false. The
                // given functions set the axis 1 flags, which GenerateAxis applies only when the
                // collection is named "1".
                AxisFunctionsAnalyze(new MdxDesignCollection(), axisFunctions);
                FindFirstMeasure();
     
                // The axis WITH collections are reset so that a fragment does not carry
                // definitions from an earlier call. The ForAxes and Where collections are not
                // reset here.
                withElements_Axis0 = new MdxDesignCollection();
                withElements_Axis1 = new MdxDesignCollection();

                MdxDesignElement thisFragment = GenerateAxis(axisElements, axisFunctions, axisHierarchyFunctions);
 
                IMdxDesignCollection withCollection = new MdxDesignCollection();
                withCollection.AddRange(mdxStructure.With);
                withCollection.AddRange(withElements_ForAxes);
                withCollection.AddRange(withElements_Axis0);
                withCollection.AddRange(withElements_Axis1);
                withCollection.AddRange(withElements_Where);

                var withElementsFragment = GenerateSelectWith(withCollection);

                // The result is keyed "with" for the WITH block and "fragment" for the axis
                // element, so callers look the parts up by these keys.
                target.Add("with",withElementsFragment);
                target.Add("fragment",thisFragment);

                return target;
            }

            public MdxDesignCollection BuildFragment(IMdxDesignCollection axisElements, IMdxDesignCollection axisFunctions, IMdxDesignCollection axisHierarchyFunctions, bool generateAxisForEditor)
            {
                mdxStructure = new MdxStructure(new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection(), axisElements, axisFunctions, axisHierarchyFunctions, new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection(), new MdxDesignCollection());
                // The flag makes GenerateAxis leave out the "ON n" suffix. Apart from that, this
                // overload builds the same result as the overload above.
                doWeGenerateAxisForEditor = generateAxisForEditor;
                string code = string.Empty;
                MdxDesignCollection target = new MdxDesignCollection();

                AxisFunctionsAnalyze(new MdxDesignCollection(), axisFunctions);
                FindFirstMeasure();

                withElements_Axis0 = new MdxDesignCollection();
                withElements_Axis1 = new MdxDesignCollection();

                MdxDesignElement thisFragment = GenerateAxis(axisElements, axisFunctions, axisHierarchyFunctions);

                IMdxDesignCollection withCollection = new MdxDesignCollection();
                withCollection.AddRange(mdxStructure.With);
                withCollection.AddRange(withElements_ForAxes);
                withCollection.AddRange(withElements_Axis0);
                withCollection.AddRange(withElements_Axis1);
                withCollection.AddRange(withElements_Where);

                var withElementsFragment = GenerateSelectWith(withCollection);

                target.Add("with", withElementsFragment);
                target.Add("fragment", thisFragment);

                // The flag is cleared so that later GenerateSelect or BuildFragment calls on this
                // factory append "ON n" again.
                doWeGenerateAxisForEditor = false;

                return target;
            }

            /// <summary>
            /// Return MDX Select With element from all Set elements.
            /// </summary>
            public MdxDesignElement GenerateSelectWith(IMdxDesignCollection set)
            {
                // A null or empty set gives empty WITH code, so GenerateSelect adds nothing ahead
                // of SELECT.
                if (set == null || set.Count == 0)
                    return new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectWith, string.Empty);

                string code = string.Empty;
                // Elements without WithCode are skipped, and each remaining one is preceded by a
                // CRLF. For example, two elements "A" and "B" give "WITH\r\n\r\nA\r\nB\r\n".
                foreach (MdxDesignElement setElement in set)
                    if (!String.IsNullOrEmpty(setElement.WithCode))
                        code += vbCrLf + setElement.WithCode;

                // The WITH keyword is added only when some element contributed code. A non-empty
                // set with no WithCode still returns a lone CRLF.
                if (!String.IsNullOrEmpty(code)) code = code.Insert(0, "WITH" + vbCrLf);
                code = code + vbCrLf;

                return new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectWith, code);
            }

            private void AxisFunctionsAnalyze(IMdxDesignCollection axis0Functions, IMdxDesignCollection axis1Functions)
            {
                // These flags are stored in fields and read later by GenerateAxis to choose
                // between the Generate, Contribution and crossjoin forms. Only axis 1 gets a
                // contribution flag.
                IsGenerateAxis0Active = HasGenerate(axis0Functions);
                IsGenerateAxis1Active = HasGenerate(axis1Functions);
                IsContributionAxis1Active = FindContribution(axis1Functions);
            }

            private bool HasGenerate(IMdxDesignCollection axisFunctions)
            {
                // The collection must not be null. An empty collection gives false, and otherwise
                // the first AxisGenerate element gives true.
                if (axisFunctions.Count > 0)
                {
                    foreach (MdxDesignElement function in axisFunctions)
                    {
                        if (
                            function.Type == MdxDesignElementTypeEnum.AxisGenerate)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            private bool FindContribution(IMdxDesignCollection axisFunctions)
            {
                if (axisFunctions.Count > 0)
                {
                    foreach (MdxDesignElement function in axisFunctions)
                    {
                        if (
                            function.Type == MdxDesignElementTypeEnum.AxisContribution)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Return MDX Select Axes element.
            /// </summary>
            private MdxDesignElement GenerateSelectAxes(IMdxDesignCollection axis0Elements, IMdxDesignCollection axis0Functions, IMdxDesignCollection axis0HierarchyFunctions, IMdxDesignCollection axis1Elements, IMdxDesignCollection axis1Functions, IMdxDesignCollection axis1HierarchyFunctions)
            {
                AxisFunctionsAnalyze(axis0Functions, axis1Functions);
                FindFirstMeasure();

                withElements_Axis0 = new MdxDesignCollection();
                withElements_Axis1 = new MdxDesignCollection();

                MdxDesignElement a1 = GenerateAxis(axis1Elements, axis1Functions, axis1HierarchyFunctions);
                MdxDesignElement a0 = GenerateAxis(axis0Elements, axis0Functions, axis0HierarchyFunctions);

                // Generate selectAxes code element.
                string code = string.Empty;
                code += a0.Code;
                if (a1.Code != string.Empty)
                {
                    code += "," + vbCrLf;
                    code += a1.Code;
                }

                // Create select axes element
                MdxDesignElement selectAxes = new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectAxes, code);

                // Assign both axis elements as the sub elements of the select axes element.
                MdxDesignCollection target = new MdxDesignCollection();
                target.Add(a0);
                target.Add(a1);
                selectAxes.Target = target;
                
                return selectAxes;
            }
            
            private Boolean IsGenerateAxis1Active
            {
                get { return generateAxis1Active; }
                set { generateAxis1Active = value; }
            }

            private Boolean IsGenerateAxis0Active
            {
                get { return generateAxis0Active; }
                set { generateAxis0Active = value; }
            }

            private Boolean IsContributionAxis1Active
            {
                get { return contributionAxis1Active; }
                set { contributionAxis1Active = value; }
            }

            /// <summary>
            /// Find the first measure element and record where it is placed.
            /// </summary>
            private MdxDesignElement FindFirstMeasure()
            {
                foreach (MdxDesignElement designElement in mdxStructure.Axis0)
                {
                    // A measure is matched either by a unique name that starts with "[MEASURES]"
                    // in any case, for example "[Measures].[Sales]", or by a non-null dimension of
                    // type Measure. The && binds tighter than the ||, so the dimension test is
                    // skipped when the dimension is null.
                    if (designElement.Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]") ||
                        designElement.Hierarchy.Dimension != null &&
                        designElement.Hierarchy.Dimension.Type == DimensionTypeEnum.Measure)
                    {
                        measurePosition = "a0";
                        return designElement;
                    }
                } 
                
                foreach (MdxDesignElement designElement in mdxStructure.Axis1)
                {
                    if (designElement.Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]") ||
                        designElement.Hierarchy.Dimension != null &&
                        designElement.Hierarchy.Dimension.Type == DimensionTypeEnum.Measure)
                    {
                        measurePosition = "a1";
                        return designElement;
                    }
                }

                // The axes are searched first, so a measure on an axis wins over one in WHERE, and
                // the first match in each collection is the one returned.
                foreach (MdxDesignElement designElement in mdxStructure.Where)
                {
                    if (designElement.Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]") ||
                        designElement.Hierarchy.Dimension != null &&
                        designElement.Hierarchy.Dimension.Type == DimensionTypeEnum.Measure)
                    {
                        measurePosition = "af";
                        return designElement;
                    }
                }
                // With no measure in any of the three collections, the position becomes "none" and
                // null is returned. Callers in this class ignore the return value and rely only on
                // measurePosition.
                measurePosition = "none";
                return null;
            }

            /// <summary>
            /// Return MDX Select Axis element.
            /// </summary>
            public MdxDesignElement GenerateAxis(IMdxDesignCollection setElements, IMdxDesignCollection axisFunctions, IMdxDesignCollection hierarchyFunctions)
            {
                if (setElements == null)
                    return new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectAxis, string.Empty);

                // NON EMPTY is on by default and only a stored "select_non_empty" of false turns
                // it off. The "name" value ("0", "1" or another value) controls the "ON" suffix,
                // the branch chosen below and which dimension properties are used.
                bool addNonEmtpy = setElements.ExtendedProperties.GetValue<bool>("select_non_empty", true);
                string axisName0or1OrFilter = setElements.ExtendedProperties.GetValue<string>("name");

                MdxDesignElement axisMdxElement;
                // Bracketing is requested only for the named axes "0" and "1". The grouped count
                // then decides the form: below 2 a plain set, and from 2 upward Generate,
                // Contribution or crossjoin depending on the axis name and the flags.
                MdxDesignCollection MdxCollection = GroupByHierarchy(setElements, setElements, (axisName0or1OrFilter == "0" || axisName0or1OrFilter == "1"));
                string code = string.Empty;

                // An axis 1 with no hierarchies returns empty code, so GenerateSelectAxes leaves
                // out the comma and the second axis.
                if (MdxCollection.Count == 0 && axisName0or1OrFilter == "1")
                {
                    return new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectAxes, axisName0or1OrFilter == "0" ? "{} ON 0" : string.Empty);
                }

                // When no hierarchies exist use "{}" to represent an empty set
                // When one hierarchies exist, use the single hierarchy element.
                if (MdxCollection.Count < 2)
                {
                    // An empty grouping yields "{}" and a single hierarchy yields that hierarchy's
                    // own code. A "{}" result also skips the axis functions and NON EMPTY below.
                    axisMdxElement = GenerateSet(MdxCollection);
                }
                else if (MdxCollection.Count > 1 && axisName0or1OrFilter == "1" && IsGenerateAxis1Active)
                {
                    // Generate is used only when the axis name matches the flagged axis; an axis
                    // with any other name falls through to the crossjoin.
                    axisMdxElement = GenerateGenerate(MdxCollection, true);
                }
                else if (MdxCollection.Count > 1 && axisName0or1OrFilter == "0" && IsGenerateAxis0Active)
                {
                    axisMdxElement = GenerateGenerate(MdxCollection, true);
                }
                else if (MdxCollection.Count > 0 && axisName0or1OrFilter == "1" && IsContributionAxis1Active)
                {
                    // This branch is reached only with at least two hierarchies, because smaller
                    // counts are handled by the first branch.
                    axisMdxElement = GenerateContribution(MdxCollection, true);
                }
                // When more than one hierarchies exist, use crossjoin.
                else
                    axisMdxElement = GenerateCrossJoin(setElements, MdxCollection, true);

                if (axisMdxElement.Code != "{}" && axisFunctions != null && axisFunctions.Count > 0)
                {
                    MdxDesignElement function;
                    for (int i = 0; i < axisFunctions.Count; i++)
                    {
                        function = axisFunctions[i];

                        // Skip the generate function because those are not written with the set elements.
                        // If the "GenerateAxisFunction" is called then the code is generated twice. 
                        if (function.Type == MdxDesignElementTypeEnum.AxisGenerate ||
                            function.Type == MdxDesignElementTypeEnum.AxisContribution)
                            continue;

                        // Each function wraps the element produced by the previous one, so
                        // functions apply in collection order and the last one is outermost. Its
                        // parameters come from the function's extended properties
                        // "numeric_set_tuple", "value", "order_expression" and
                        // "filter_expression".
                        axisMdxElement = GenerateAxisFunction(function.Type,
                                                              setElements,
                                                              axisMdxElement,
                                                              (IMdxDesignCollection)
                                                              function.ExtendedProperties.GetValue<
                                                                  IMdxDesignCollection>(
                                                                  "numeric_set_tuple"),
                                                              function.ExtendedProperties.GetValue<decimal>("value"),
                                                              function.ExtendedProperties.GetValue<string>(
                                                                  "order_expression"),
                                                              function.ExtendedProperties.GetValue<string>(
                                                                  "filter_expression"));
                    }
                }

                // Example: axis "0" whose element code is "X", with NON EMPTY on and no
                // properties, gives "NON EMPTY\r\nX\r\nON 0".
                if (addNonEmtpy && axisMdxElement.Code != "{}") code += "NON EMPTY" + vbCrLf;
                code += axisMdxElement.Code + vbCrLf;
                // This adds nothing when the selected property list is empty. Otherwise the
                // DIMENSION PROPERTIES block is inserted between the set and the "ON" suffix.
                code += GetDimensionPropertiesMdx(axisName0or1OrFilter);
                // An empty or null name, or editor mode, leaves the suffix out, which is how
                // fragments and unnamed sets come back without an axis position.
                if (!String.IsNullOrEmpty(axisName0or1OrFilter) && !doWeGenerateAxisForEditor) code += "ON " + axisName0or1OrFilter;

                // Create new axis element.
                MdxDesignElement axisElement = new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectAxis, code);
                return axisElement;
            }

            /// <summary>
            /// return axis dimension properties as mdx string
            /// <param name="axisName">A string representing the axis to retrieve - must be 0 or 1</param>
            /// </summary>
            private string GetDimensionPropertiesMdx(string axisName)
            {
                string mdx = "";
                MdxDesignCollection propertyCollection = new MdxDesignCollection();
                // Axis 0 is the default, so any name other than "1", including null or "WHERE",
                // reads the axis 0 list.
                propertyCollection = properties_Axis0;
                if (axisName == "1")
                    propertyCollection = properties_Axis1;
                if (propertyCollection != null && propertyCollection.Count > 0)
                {
                    mdx = mdx + vbCrLf + "DIMENSION PROPERTIES";
                    string prop = "";
                    foreach (var p in propertyCollection)
                    {
                        prop = prop + vbCrLf + p.Code + ", ";
                    }
                    // The trailing ", " is removed. For example, properties p1 and p2 give
                    // "\r\nDIMENSION PROPERTIES\r\np1, \r\np2\r\n".
                    prop = prop.Substring(0, prop.Length - 2) + vbCrLf;
                    mdx = mdx + prop;
                }
                return mdx;
            }

            
            /// <summary>
            /// Return MDX Select From element.
            /// </summary>
            private MdxDesignElement GenerateSelectFrom(IMdxDesignCollection fromElements)
            {
                string code = string.Empty;
                // Only the first element is used as the cube source, and any further elements are
                // ignored. An empty collection gives no FROM text, and a null collection would
                // throw.
                switch (fromElements.Count)
                {
                    case 0:
                        break;
                    default:
                        code = "FROM " + vbCrLf + fromElements[0].Code;
                        break;
                }

                return new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectFrom, code);
            }

            private MdxDesignElement GenerateSelectWhere(IMdxDesignCollection whereElements)
            {
                if (whereElements == null || whereElements.Count == 0)
                    return new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectWhere, string.Empty);

                // This writes the name into the caller's collection, so it stays set on that
                // object after the call.
                whereElements.ExtendedProperties.SetValue("name", "WHERE");
                MdxDesignCollection whereHierarchies = GroupByHierarchy(whereElements, whereElements, true);
                MdxDesignElement setElement = GenerateWhereSet(whereHierarchies);
                string code = "";
                // An empty tuple "()" is treated like no code, so no WHERE clause is written.
                // Otherwise the clause starts with a CRLF, the keyword and another CRLF.
                if (!String.IsNullOrEmpty(setElement.Code) && setElement.Code != "()")
                {
                    code = vbCrLf + "WHERE" + vbCrLf + setElement.Code;
                }
                else
                {
                    code = string.Empty;
                }

                MdxDesignElement whereMdxElement = new MdxDesignElement(MdxDesignElementTypeEnum.MdxSelectWhere, code);

                // The WITH code of the slicer set passes through with an added CRLF. Empty or "()"
                // WITH code becomes empty so nothing is contributed to the WITH block.
                if (setElement.WithCode != "()" && !String.IsNullOrEmpty(setElement.WithCode))
                {
                    // Set with code
                    whereMdxElement.WithCode = setElement.WithCode + vbCrLf;
                }
                else
                {
                    // No with code anywhere to be seen.
                    whereMdxElement.WithCode = string.Empty;
                }
                return whereMdxElement;
            }

            private MdxDesignElement GenerateCellProperties(IMdxDesignCollection cellProperties)
            {
                MdxDesignElement mdx = null;
                // Null or empty input returns null, which GenerateSelect treats as "no CELL
                // PROPERTIES section".
                if (cellProperties != null && cellProperties.Count > 0)
                {
                    string c = "";
                    foreach (var mdxE in cellProperties)
                    {
                        c = c + mdxE.Code + "," + vbCrLf;
                    }
                    // The last ",\r\n" (three characters) is removed. For example, codes A and B
                    // give "A,\r\nB". The length check keeps an entry of zero length from being
                    // cut below zero.
                    if (c.Length > 3)
                        c = c.Substring(0, c.Length - 3);
                    mdx = new MdxDesignElement() { Code = c, ResultType = MdxDesignElementTypeEnum.MdxCellProperty };
                }
                return mdx;
            }

            private MdxDesignElement GenerateTuple(IMdxDesignCollection axisElements, IMdxDesignCollection setElements, bool userBrackets)
            {
                // Hierarchies are grouped first so that each one contributes one member to the
                // tuple.
                MdxDesignCollection elements = GroupByHierarchy(axisElements, setElements, userBrackets);

                string code = string.Empty;
                if (elements.Count > 0)
                {
                    code = "(";
                    foreach (MdxDesignElement element in elements.Values)
                        code += element.Code + ", ";

                    // The final ", " is dropped. For example, codes A and B give "(A, B)". No
                    // hierarchies give empty code rather than "()".
                    code = code.Substring(0, code.Length - 2) + ")";
                }

                return new MdxDesignElement(MdxDesignElementTypeEnum.CubeHierarchy, code) { Target = setElements };
            }

            /// <summary>
            /// Return MDX set element from elements collection.
            /// </summary>
            private MdxDesignElement GenerateSet(IMdxDesignCollection setElements)
            {
                string code = string.Empty;

                code = "{}";
                // Zero elements give the empty set "{}", and one element gives its code without
                // braces.
                if (setElements.Count == 0)
                {
                    code = "{}";
                }
                else if (setElements.Count == 1)
                {
                    code = setElements[0].Code;
                }
                else
                {
                    code = "{";
                    foreach (MdxDesignElement element in setElements.Values)
                        code += element.Code + vbCrLf + ",";

                    // Each member is followed by CRLF and a comma, and the last three characters
                    // are replaced by "}". For example, A and B give "{A\r\n,B}".
                    code = code.Substring(0, code.Length - 3) + "}";
                }
                return new MdxDesignElement(MdxDesignElementTypeEnum.MdxOperationDrillDownMember, code) { Target = setElements };
            }
        }
    }
}
