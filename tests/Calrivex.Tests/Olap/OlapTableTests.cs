using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    /// <summary>
    /// OlapTable built from a small mddataset result (XmlaDocument -> OlapTable.FromXmla): measures
    /// Sales and Qty on columns (Axis0), products A, B, C on rows (Axis1); Sales of C is empty.
    /// </summary>
    [TestFixture]
    public class OlapTableTests
    {
        private const string Result =
            "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:mddataset\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
            "<OlapInfo><AxesInfo>" +
            "<AxisInfo name=\"Axis0\"><HierarchyInfo name=\"[Measures]\"/></AxisInfo>" +
            "<AxisInfo name=\"Axis1\"><HierarchyInfo name=\"[Product].[Product]\"/></AxisInfo>" +
            "</AxesInfo><CellInfo><Value name=\"VALUE\"/><FmtValue name=\"FORMATTED_VALUE\"/></CellInfo></OlapInfo>" +
            "<Axes>" +
            "<Axis name=\"Axis0\"><Tuples>" +
            "<Tuple><Member Hierarchy=\"[Measures]\"><UName>[Measures].[Sales]</UName><Caption>Sales</Caption><LName>[Measures].[MeasuresLevel]</LName><LNum>0</LNum></Member></Tuple>" +
            "<Tuple><Member Hierarchy=\"[Measures]\"><UName>[Measures].[Qty]</UName><Caption>Qty</Caption><LName>[Measures].[MeasuresLevel]</LName><LNum>0</LNum></Member></Tuple>" +
            "</Tuples></Axis>" +
            "<Axis name=\"Axis1\"><Tuples>" +
            "<Tuple><Member Hierarchy=\"[Product].[Product]\"><UName>[Product].[Product].&amp;[A]</UName><Caption>A</Caption><LName>[Product].[Product].[Product]</LName><LNum>1</LNum></Member></Tuple>" +
            "<Tuple><Member Hierarchy=\"[Product].[Product]\"><UName>[Product].[Product].&amp;[B]</UName><Caption>B</Caption><LName>[Product].[Product].[Product]</LName><LNum>1</LNum></Member></Tuple>" +
            "<Tuple><Member Hierarchy=\"[Product].[Product]\"><UName>[Product].[Product].&amp;[C]</UName><Caption>C</Caption><LName>[Product].[Product].[Product]</LName><LNum>1</LNum></Member></Tuple>" +
            "</Tuples></Axis>" +
            "</Axes>" +
            "<CellData>" +
            "<Cell CellOrdinal=\"0\"><Value xsi:type=\"xsd:double\">10.5</Value></Cell>" +
            "<Cell CellOrdinal=\"1\"><Value xsi:type=\"xsd:int\">3</Value></Cell>" +
            "<Cell CellOrdinal=\"2\"><Value xsi:type=\"xsd:double\">20</Value></Cell>" +
            "<Cell CellOrdinal=\"3\"><Value xsi:type=\"xsd:int\">3</Value></Cell>" +
            "<Cell CellOrdinal=\"5\"><Value xsi:type=\"xsd:int\">7</Value></Cell>" +
            "</CellData></root>";

        /// <summary>
        /// The cube and axis structure that QueryStructureFactory fills for this result.
        /// </summary>
        private static QueryStructure Structure()
        {
            Cube cube = new Cube("[Sales]", "Sales", "Sales");
            Dimension measures = new Dimension("[Measures]", "Measures", "Measures");
            Hierarchy measuresHierarchy = new Hierarchy("[Measures]", "Measures", "Measures") { Parent = measures };
            measuresHierarchy.Levels.Add(new Level("[Measures].[MeasuresLevel]", "MeasuresLevel", "MeasuresLevel", 0) { Parent = measuresHierarchy });
            measures.Hierarchies.Add(measuresHierarchy);
            Dimension product = new Dimension("[Product]", "Product", "Product");
            Hierarchy productHierarchy = new Hierarchy("[Product].[Product]", "Product", "Product") { Parent = product };
            productHierarchy.Levels.Add(new Level("[Product].[Product].[Product]", "Product", "Product", 1) { Parent = productHierarchy });
            product.Hierarchies.Add(productHierarchy);
            cube.Dimensions.Add(measures);
            cube.Dimensions.Add(product);
            cube.Measures.Add(new Measure("[Measures].[Sales]", "Sales", "Sales") { OlapDataType = OlapDataTypeEnum.Double, DefaultFormat = "#,#0.00" });
            cube.Measures.Add(new Measure("[Measures].[Qty]", "Qty", "Qty") { OlapDataType = OlapDataTypeEnum.Integer, DefaultFormat = "#,#0" });

            QueryStructure qs = new QueryStructure();
            qs.Cube = cube;
            qs.Axis0Hierarchies.Add(new Coord(CoordSurface.Columns, measuresHierarchy, 0, 1, 2));
            qs.Axis1Hierarchies.Add(new Coord(CoordSurface.Rows, productHierarchy, 1, 0, 3));
            qs.Axis0TupleCount = 2;
            qs.Axis1TupleCount = 3;
            qs.DataCells = 5;
            qs.MeasuresLocation = MeasureLocationEnum.Columns;
            return qs;
        }

        /// <summary>
        /// The table of the result, as the report of ExcelWriterTests holds it too.
        /// </summary>
        internal static OlapTable Table()
        {
            XmlaDocument xmla = new XmlaDocument();
            xmla.Load(Result);
            xmla.Structure = Structure();
            return OlapTable.FromXmla(xmla, 0, 0);
        }

        [Test]
        public void FromXmlaLaysOutHeadersAndCells()
        {
            OlapTable table = Table();
            Assert.That(table, Is.Not.Null);
            Assert.That(table.HeaderRowCount, Is.EqualTo(1));
            Assert.That(table.HeaderColumnCount, Is.EqualTo(1));
            Assert.That(table.DataRowCount, Is.EqualTo(3));
            Assert.That(table.DataColumnCount, Is.EqualTo(2));
            Assert.That(table.AllMeasureUniqueNames, Is.EqualTo(new[] { "[Measures].[Sales]", "[Measures].[Qty]" }));
            Assert.That(table.GetValueAt(2, 1).ObjectValue, Is.EqualTo(7));
        }

        /// <summary>
        /// Sums and averages skip the empty cell: it neither adds 0 nor counts for the average;
        /// a column or row with no number gives an empty value, not 0.
        /// </summary>
        [Test]
        public void SumsAndAveragesSkipEmptyCells()
        {
            OlapTable table = Table();
            Assert.That(table.GetColumnSum(1).DoubleValue, Is.EqualTo(30.5));
            Assert.That(table.GetColumnAverage(1).DoubleValue, Is.EqualTo(15.25));
            Assert.That(table.GetColumnSum(2).DoubleValue, Is.EqualTo(13));
            Assert.That(table.GetRowSum(3).DoubleValue, Is.EqualTo(7));
            Assert.That(table.GetRowAverage(3).DoubleValue, Is.EqualTo(7));
            Assert.That(table.GetColumnSum(1, new List<int> { 3 }).ObjectValue, Is.Null);
            Assert.That(table.GetMeasureSum("Sales").DoubleValue, Is.EqualTo(30.5));
            Assert.That(table.GetMeasureAverage("[Measures].[Qty]").DoubleValue, Is.EqualTo(13.0 / 3));
            Assert.That(table.GetColumnMaxValue(1), Is.EqualTo(20));
            Assert.That(table.GetColumnMinValue(1), Is.EqualTo(10.5));
        }

        /// <summary>
        /// Integer values add, subtract and multiply beyond the int range: a long operand neither
        /// throws nor is cut, and an int product too large for int does not wrap.
        /// </summary>
        [Test]
        public void IntegerArithmeticGoesBeyondTheIntRange()
        {
            Assert.That((new OlapValue(3000000000L) + new OlapValue(1)).DoubleValue, Is.EqualTo(3000000001));
            Assert.That((new OlapValue(2.5) - new OlapValue(3000000000L)).DoubleValue, Is.EqualTo(-2999999997.5));
            Assert.That((new OlapValue(100000) * new OlapValue(100000)).DoubleValue, Is.EqualTo(10000000000));
        }

        /// <summary>
        /// The comparison operators are strict: equal values are neither less nor greater, and a
        /// null reference sorts before a value, as in CompareTo.
        /// </summary>
        [Test]
        public void ComparisonOperatorsAreStrict()
        {
            Assert.That(new OlapValue(5) < new OlapValue(5), Is.False);
            Assert.That(new OlapValue(3) < new OlapValue(5), Is.True);
            Assert.That((OlapValue)null > (OlapValue)null, Is.False);
            Assert.That((OlapValue)null < new OlapValue(5), Is.True);
        }

        /// <summary>
        /// Largest value ranks 1, ties share a rank and the next rank skips, an empty cell gets 0.
        /// </summary>
        [Test]
        public void RanksShareTiesAndLeaveEmptyCellsUnranked()
        {
            OlapTable table = Table();
            Assert.That(table.GetColumnRanks(2), Is.EqualTo(new[] { 2, 2, 1 }));
            Assert.That(table.GetColumnRanks(1), Is.EqualTo(new[] { 2, 1, 0 }));
            Assert.That(table.GetRowRanks(1), Is.EqualTo(new[] { 1, 2 }));
        }

        /// <summary>
        /// Sorting orders small numbers by value too (0.00005 is shown by double as "5E-05"); the
        /// empty cell comes first.
        /// </summary>
        [Test]
        public void SortOrdersSmallNumbersByValue()
        {
            OlapTable table = Table();
            ((ValueItem)table.Rows[1][1]).Value = new OlapValue(0.00005);
            ((ValueItem)table.Rows[2][1]).Value = new OlapValue(0.00002);
            OlapTable sorted = table.Sort(1, SortDirection.Ascending);
            Assert.That(Enumerable.Range(1, 3).Select(r => sorted.Rows[r][0].ToString()), Is.EqualTo(new[] { "C", "B", "A" }));
        }

        /// <summary>
        /// After SwapAxes the measures are on rows: the measure of a cell is then found through its
        /// row, and the per-measure rows and sums follow.
        /// </summary>
        [Test]
        public void SwapAxesMovesMeasuresToRows()
        {
            OlapTable table = Table();
            OlapTable swapped = table.SwapAxes();
            Assert.That(swapped.Rows.Count, Is.EqualTo(3));
            Assert.That(swapped.Columns.Count, Is.EqualTo(4));
            Assert.That(swapped.HeaderRowCount, Is.EqualTo(1));
            Assert.That(swapped.HeaderColumnCount, Is.EqualTo(1));
            Assert.That(swapped.MeasureLocation, Is.EqualTo(MeasureLocation.Rows));
            Assert.That(swapped.MeasureInColumn, Is.False);
            Assert.That(swapped.RowsForMeasure("[Measures].[Qty]"), Is.EqualTo(new[] { 2 }));
            Assert.That(swapped.ColumnsForMeasure("[Measures].[Qty]"), Is.Empty);
            Assert.That(swapped.GetCellMeasure(2, 3).UniqueName, Is.EqualTo("[Measures].[Qty]"));
            Assert.That(swapped.GetRowSum(1).DoubleValue, Is.EqualTo(30.5));
            Assert.That(swapped.GetColumnRanks(3), Is.EqualTo(new[] { 0, 1 }));
            Assert.That(((MemberItem)swapped.Rows[0][1]).Axis, Is.EqualTo(0));
            Assert.That(table.MeasureLocation, Is.EqualTo(MeasureLocation.Columns));
            Assert.That(table.ColumnsForMeasure("Qty"), Is.EqualTo(new[] { 2 }));
        }
    }
}
