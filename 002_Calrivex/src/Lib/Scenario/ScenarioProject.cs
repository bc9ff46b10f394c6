using Calrivex.Lib.Core;

namespace Calrivex.Lib.Scenario
{
    /// <summary>
    /// A what-if planning document: the cube to extend with scenario measures (Olap).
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
    /// The OLAP side of a scenario, built by OlapFactory.
    /// </summary>
    public class ScenarioProjectConfiguration
    {
        private readonly OlapConfiguration olap = new OlapConfiguration();

        public OlapConfiguration Olap
        {
            get { return olap; }
        }
    }
}
