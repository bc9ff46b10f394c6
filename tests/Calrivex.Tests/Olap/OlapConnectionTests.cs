using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Structure;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    /// <summary>
    /// The program's connections (OlapConnection over ADOMD, SoapConnection over XMLA) reach the
    /// OLAP stand-in and read the sample cube Sales of catalog Sample.
    /// </summary>
    [TestFixture]
    public partial class OlapConnectionTests
    {
        private static IEnumerable<IConnection> Connections()
        {
            return OlapServerFixture.Connections();
        }

        [Test]
        public void OlapConnectionOpensASession()
        {
            OlapConnection c = (OlapConnection)new ConnectionFactory().NewConnection("adomd", OlapServerFixture.AdomdData());
            Assert.That(c.OpenConnection(), Is.True);
            Assert.That(c.State, Is.EqualTo(ConnectionState.Open));
            Assert.That(c.SessionID, Is.Not.Empty);
            c.Dispose();
        }

        /// <summary>
        /// GetCatalogs and GetCubes read the reply at another envelope child than Execute does;
        /// both must find the Body of a reply without a SOAP Header.
        /// </summary>
        [Test]
        public void SoapConnectionListsCatalogsAndCubes()
        {
            SoapConnection c = (SoapConnection)new ConnectionFactory().NewConnection("soap", OlapServerFixture.SoapData());
            Assert.That(c.GetCatalogs("Catalogs").Rows.Cast<DataRow>().Select(r => r["CATALOG_NAME"]), Is.EqualTo(new[] { "Sample" }));
            Assert.That(c.GetCubes("Cubes").Rows.Cast<DataRow>().Select(r => r["CUBE_NAME"]), Is.EqualTo(new[] { "Sales" }));
            Assert.That(c.GetSchemaMembers("[Date].[Calendar].[Year]", "Years").Rows.Count, Is.EqualTo(2));
        }

        [TestCaseSource(nameof(Connections))]
        public void CreateCubeReadsDimensionsHierarchiesLevelsAndMeasures(IConnection connection)
        {
            Cube cube = new CubeFactory().CreateCube(connection);
            Assert.That(cube.Name, Is.EqualTo("Sales"));
            Assert.That(cube.Dimensions.Keys, Is.EquivalentTo(new[] { "[Measures]", "[Date]", "[Product]", "[Geography]" }));
            Hierarchy calendar = cube["[Date]"]["[Date].[Calendar]"];
            Assert.That(calendar.Levels.Values.Select(l => l.UniqueName), Is.EqualTo(new[] { "[Date].[Calendar].[(All)]", "[Date].[Calendar].[Year]", "[Date].[Calendar].[Month]" }));
            Assert.That(calendar.AllMember, Is.EqualTo("[Date].[Calendar].[All]"));
            Assert.That(cube["[Geography]"]["[Geography].[Geography]"]["[Geography].[Geography].[City]"].Cardinality, Is.EqualTo(9));
            Assert.That(cube.Measures.Values.Select(m => m.UniqueName), Is.EqualTo(new[] { "[Measures].[Amount]", "[Measures].[Quantity]" }));
            Assert.That(cube.Measures["[Measures].[Amount]"].DefaultFormat, Is.EqualTo("#,##0.00"));
            Assert.That(cube.DefaultMeasure.UniqueName, Is.EqualTo("[Measures].[Amount]"));
        }

        /// <summary>
        /// The first cube of a report caches the schema tables on it; the next cube of that report
        /// (its structure, the cube browser) is built from them.
        /// </summary>
        [TestCaseSource(nameof(Connections))]
        public void CreateCubeOfAReportRebuildsItFromTheCachedSchema(IConnection connection)
        {
            Calrivex.Lib.CP3.Report report = new Calrivex.Lib.CP3.Report(new Query((IQueryCommand)new Calrivex.Lib.Olap.Mdx.SimpleMdx("SELECT FROM [Sales]"), new XmlaDataProvider(connection)));
            Assert.That(new CubeFactory().CreateCube(report).Dimensions.Count, Is.EqualTo(4));
            Assert.That(report.CubeSchema, Is.Not.Null);
            for (int i = 0; i < 2; i++)
            {
                Cube cube = new CubeFactory().CreateCube(report);
                Assert.That(cube.Dimensions.Keys, Is.EquivalentTo(new[] { "[Measures]", "[Date]", "[Product]", "[Geography]" }));
                Assert.That(cube.Measures.Values.Select(m => m.UniqueName), Is.EqualTo(new[] { "[Measures].[Amount]", "[Measures].[Quantity]" }));
            }
        }

        [TestCaseSource(nameof(Connections))]
        public void OlapElementFactoryReadsMembersChildrenAndSets(IConnection connection)
        {
            Cube cube = new CubeFactory().CreateCube(connection);
            XmlaDataProvider provider = new XmlaDataProvider(connection);
            List<IOlapElement> countries = new OlapElementFactory(provider, cube, OlapElementFactoryQueryTypeEnum.MembersOfLevel, "[Geography].[Geography].[Country]").Elements;
            Assert.That(countries.Select(m => m.Caption), Is.EqualTo(new[] { "Germany", "France", "United States", "Croatia", "Italy" }));
            Assert.That(((Member)countries[0]).ChildCount, Is.EqualTo(2));
            List<IOlapElement> cities = new OlapElementFactory(provider, cube, OlapElementFactoryQueryTypeEnum.ChildrenOfMember, "[Geography].[Geography].[Country].&[Germany]").Elements;
            Assert.That(cities.Select(m => m.UniqueName), Is.EqualTo(new[] { "[Geography].[Geography].[City].&[Berlin]", "[Geography].[Geography].[City].&[Munich]" }));
            List<IOlapElement> sets = new OlapElementFactory(provider, cube, OlapElementFactoryQueryTypeEnum.Sets, null).Elements;
            Assert.That(sets.Select(s => s.UniqueName), Is.EqualTo(new[] { "[Core Countries]" }));
        }
    }
}
