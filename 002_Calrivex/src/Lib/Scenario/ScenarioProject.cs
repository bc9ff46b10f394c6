using Calrivex.Lib.Core;

namespace Calrivex.Lib.Scenario
{
    /// <summary>
    /// A what-if planning document: the cube to extend with scenario measures (Olap) and the data
    /// warehouse tables to copy into the plan schema (Dw).
    /// </summary>
    public class ScenarioProject : AnalysisProjectAC
    {
        private readonly ScenarioProjectConfiguration configuration = new ScenarioProjectConfiguration();

        public ScenarioProject(string name)
            : base(name)
        {
        }

        public ScenarioProjectConfiguration Configuration
        {
            get { return configuration; }
        }
    }

    /// <summary>
    /// The two halves of a scenario: the OLAP side built by OlapFactory and the data warehouse
    /// side built by DwFactory.
    /// </summary>
    public class ScenarioProjectConfiguration
    {
        private OlapConfiguration olap = new OlapConfiguration();
        private DwConfiguration dw = new DwConfiguration();

        public OlapConfiguration Olap
        {
            get { return olap; }
            set { olap = value; }
        }

        public DwConfiguration Dw
        {
            get { return dw; }
            set { dw = value; }
        }
    }
}
