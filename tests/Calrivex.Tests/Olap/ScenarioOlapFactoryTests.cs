using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Scenario;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    /// <summary>
    /// The scenario's OlapFactory reads the cube's measures through AMO from the OLAP stand-in, as the
    /// scenario window does before it creates the data warehouse.
    /// </summary>
    [TestFixture]
    public class ScenarioOlapFactoryTests
    {
        [Test]
        public void GetMeasuresListsTheCubesColumnBoundMeasures()
        {
            OlapConfiguration olap = new OlapConfiguration { ConnectionData = OlapServerFixture.AdomdData() };
            List<MeasureInfo> measures = new OlapFactory(olap).GetMeasures();
            Assert.That(measures.Select(m => m.Name), Is.EqualTo(new[] { "Amount", "Quantity" }));
            Assert.That(measures.Select(m => m.MeasureGroup).Distinct(), Is.EqualTo(new[] { "Sales" }));
            Assert.That(measures.All(m => m.HasColumnBinding), Is.True);
        }

        /// <summary>
        /// Only a measure whose every source is a table or view column can be planned: a source
        /// bound to a named query (no table) keeps the scenario window from copying its measure.
        /// </summary>
        [Test]
        public void AMeasureOnANamedQueryIsNotValidForPlanning()
        {
            MeasureInfo planned = new MeasureInfo { HasColumnBinding = true };
            planned.Sources.Add(new MeasureDataSource { HasTableBinding = true, HasValidTable = true, HasValidColumn = true });
            MeasureInfo namedQuery = new MeasureInfo { HasColumnBinding = true };
            namedQuery.Sources.Add(new MeasureDataSource { HasTableBinding = true });
            Assert.That(planned.ValidForPlanning, Is.True);
            Assert.That(namedQuery.ValidForPlanning, Is.False);
        }
    }
}
