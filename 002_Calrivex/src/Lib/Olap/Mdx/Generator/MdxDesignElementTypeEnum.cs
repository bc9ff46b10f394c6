/*
 * Tags each kind of MDX design element with a fixed integer, grouped by family: axis, hierarchy
 * and element functions, drill operations, cube objects, results, MDX query parts and custom
 * clauses. Every number is given explicitly, so a name keeps its value wherever it sits in the
 * list. Some families reuse the same numeric range, so a few different names stand for one value.
 */
using System;

namespace Calrivex.Lib.Olap.Mdx.Generator
{
    /// <summary>
    /// Because the type is marked serializable and its numbers are explicit, renumbering an entry
    /// changes the meaning of any value already stored.
    /// </summary>
    [Serializable]
    public enum MdxDesignElementTypeEnum
    {
        /// <summary>
        /// Zero is the default for an unset field of this type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Axis-level entries run from 1 to 20, each with the Function entry first and the Manage
        /// entry last.
        /// </summary>
        AxisFunction = 1,
        AxisBestInPercent = 2,
        AxisBestInSum = 3,
        AxisBestN = 4,
        AxisContribution = 5,
        AxisFilter = 6,
        AxisFirstN = 7,
        AxisGenerate = 8,
        AxisLastN = 9,
        AxisItemN = 10,
        AxisOrder = 11,
        AxisOrderByHierarchy = 12,
        AxisRemoveMembers = 13,
        AxisIsolateMembers = 14,
        AxisWithoutEmpties = 15,
        AxisWorstInPercent = 16,
        AxisWorstInSum = 17,
        AxisWorstN = 18,
        AxisExtract = 19,
        AxisFunctionManage = 20,




        /// <summary>
        /// Hierarchy entries continue from 21 to 42, using the same Function-first and Manage-last
        /// layout.
        /// </summary>
        HierarchyFunction = 21,
        HierarchyBestInPercent = 22,
        HierarchyBestInSum = 23,
        HierarchyBestN = 24,
        HierarchyRemoveMembers = 25,
        HierarchyIsolateMembers = 26,
        HierarchyFilter = 27,
        HierarchyOrder = 28,
        HierarchyOrderByHierarchy = 29,
        HierarchyOrderByAlphabet = 30,
        HierarchyFirstN = 31,
        HierarchyLastN = 32,
        HierarchyItemN = 33,
        HierarchyWorstN = 34,
        HierarchyWorstInPercent = 35,
        HierarchyWorstInSum = 36,
        HierarchyWithoutEmpties = 37,
        HierarchyDrillDownLevel = 38,
        HierarchyParalleTimeElements = 39,
        HierarchyVisualTotals = 40,
        HierarchyItem = 41,
        HierarchyFunctionManage = 42,





        /// <summary>
        /// Element entries run from 43 to 94, and the ElementFunction names for navigation and
        /// period measures come after the basic set operations.
        /// </summary>
        ElementFunction = 43,
        ElementAggregate = 44,
        ElementBestInPercent = 45,
        ElementBestInSum = 46,
        ElementBestN = 47,
        ElementCreateMember = 48,
        ElementCreateSet = 49,
        ElementRemoveMembers = 50,
        ElementIsolateMembers = 51,
        ElementFilter = 52,
        ElementOrder = 53,
        ElementOrderByAlphabet = 54,
        ElementOrderByHierarchy = 55,
        ElementFirstN = 56,
        ElementLastN = 57,
        ElementItemN = 58,
        ElementWorstN = 59,
        ElementWorstInPercent = 60,
        ElementWorstInSum = 61,
        ElementParalleTimeElements = 62,
        ElementWithoutEmpties = 63,
        ElementFunctionParallelPeriods = 64,
        ElementFunctionPeriodsToDate = 65,
        ElementFunctionLastPeriods = 66,
        ElementFunctionLag = 67,
        ElementFunctionItem = 68,
        ElementFunctionPrev = 69,
        ElementFunctionNext = 70,
        ElementFunctionFirstChild = 71,
        ElementFunctionLastChild = 72,
        ElementFunctionChildren = 73,
        ElementFunctionFirstSibling = 74,
        ElementFunctionLastSibling = 75,
        ElementFunctionRangeFromLeft = 76,
        ElementFunctionRangeFromRight = 77,
        ElementFunctionParent = 78,
        ElementFunctionAscendants = 79,
        ElementFunctionDescendants = 80,
        ElementFunctionDrillDownLevel = 81,
        ElementFunctionMeasureAccuValueLevelUp = 82,
        ElementFunctionMeasureAvgValueLevelUp = 83,
        ElementFunctionMeasureAccuValueYTD = 84,
        ElementFunctionMeasureAvgValueYTD = 85,
        ElementFunctionMeasureAccuValueMTD = 86,
        ElementFunctionMeasureAvgValueMTD = 87,
        ElementFunctionMeasureAccuValueQTD = 88,
        ElementFunctionMeasureAvgValueQTD = 89,
        ElementFunctionMeasureAccuValueWTD = 90,
        ElementFunctionMeasureAvgValueWTD = 91,
        ElementFunctionMeasureParallelInTime = 92,
        ElementFunctionIsSibling = 93,
        ElementFunctionManage = 94,





        /// <summary>
        /// Drill operation entries run from 95 to 102.
        /// </summary>
        MdxOperation = 95,
        MdxOperationDrillUpSet = 96,
        MdxOperationDrillUpMember = 97,
        MdxOperationDrillUpLevel = 98,
        MdxOperationDrillDownSet = 99,
        MdxOperationDrillDownMember = 100,
        MdxOperationDrillDownLevel = 101,
        MdxOperationManage = 102,






        /// <summary>
        /// Cube object entries run from 103 to 110.
        /// </summary>
        CubeMember = 103,
        CubeLevel = 104,
        CubeHierarchy = 105,
        CubeDimension = 106,
        CubeMeasure = 107,
        CubeNamedSet = 108,
        CubeMemberProperty = 109,
        CubeRangeMember = 110,





        /// <summary>
        /// Result entries run from 111 to 113, which ends the numbering that runs on without gaps
        /// from 1.
        /// </summary>
        ResultCustom = 111,
        ResultMember = 112,
        ResultSet = 113,




        /// <summary>
        /// This entry sits apart at 450, outside every grouped range.
        /// </summary>
        IOlapElement = 450,



        /// <summary>
        /// The values from 100 to 113 repeat numbers already used above, for example MdxSet equals
        /// MdxOperationDrillDownMember (100) and MdxKPIStatus equals ResultSet (113). Such names
        /// compare equal, one switch cannot use both as case labels, and converting the number back
        /// to a name returns only one of them.
        /// </summary>
        MdxSet = 100,
        MdxWithSet = 101,
        MdxMember = 102,
        MdxWithMember = 103,
        MdxTuple = 105,
        MdxRangeMember = 106,
        MdxLevel = 107,
        MdxHierarchy = 108,
        MdxMemberProperty = 109,
        MdxCrossJoin = 110,
        MdxKPIValue = 111,
        MdxKPIGoal = 112,
        MdxKPIStatus = 113,
        MdxKPITrend = 114,
        MdxKPIWeight = 115,
        MdxKPI = 116,
        /// <summary>
        /// The query clause entries are spaced widely (500, 510, 550, 600, 650, 660), which leaves
        /// room between the clauses.
        /// </summary>
        MdxSelectWith = 500,
        MdxSelectAxis = 510,
        MdxSelectAxes = 550,
        MdxSelectFrom = 600,
        MdxSelectWhere = 650,
        MdxCellProperty = 660,
        MdxUniqueName = 1000,
        Mdx = 17000,





        /// <summary>
        /// The custom clause entries step by 10 from 2000000010 to 2000000050, which keeps them
        /// clear of every other range.
        /// </summary>
        CustomWith =        2000000010,
        CustomAxis0 =       2000000020,
        CustomAxis1 =       2000000030,
        CustomFrom =        2000000040,
        CustomWhere =       2000000050,
        /// <summary>
        /// 2147483647 is int.MaxValue, the largest value the underlying int can hold.
        /// </summary>
        Custom =            2147483647
    }
}
