using System.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Structure;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    public partial class OlapQueryTests
    {
        /// <summary>
        /// Countries alone on rows, Axis Best N (2) on Amount built again with its set, as the
        /// Manage MDX Functions dialog does when a function is edited: the function's MDX gives the
        /// two best countries.
        /// </summary>
        [Test, Timeout(60000)]
        public void FunctionOnTheSetOfOneHierarchyGivesItsRows()
        {
            Report report = NewAnalysis(OlapServerFixture.AdomdData());
            Cube cube = new CubeFactory().CreateCube(report.Query.Connection);
            MdxStructure layout = ((GeneratedMdx)report.Query.QueryCommand).Structure;
            Measure amount = cube.Measures["[Measures].[Amount]"];
            layout.Axis0.Add(new MdxDesignElement(amount));
            layout.Axis1.Add(new MdxDesignElement(Element(cube, Country)));
            Hierarchy geography = layout.Axis1[0].Hierarchy;
            MdxDesignCollection tuple = new MdxDesignCollection();
            tuple.Add(new MdxDesignElement(amount));
            MdxDesignElement fx = new MdxFactory(geography).GenerateFunction(true, MdxDesignElementTypeEnum.AxisBestN, layout.Axis1, tuple, 2m, "BDESC", "=", geography.UniqueName, null, null);

            OlapTable table = (OlapTable)report.Query.Connection.Execute(new SimpleMdx("SELECT {[Measures].[Amount]} ON 0, " + fx.Code + " ON 1 FROM [Sales]")).Data;

            Assert.That(Enumerable.Range(0, table.DataRowCount).Select(r => OlapServerFixture.Key(((MemberItem)table.Rows[table.HeaderRowCount + r][0]).UniqueName)),
                Is.EqualTo(new[] { "Croatia", "France" }), fx.Code);
        }
    }
}
