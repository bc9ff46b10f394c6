namespace Calrivex.Lib.Scenario
{
    /// <summary>
    /// How a planned measure column is filled when the fact table is copied into the plan
    /// schema: from SourceColumn, or by Formula when one is given, into DestinationColumn.
    /// </summary>
    public class ScenarioFormula
    {
        public string SourceColumn;
        public string DestinationColumn;
        /// <summary>
        /// SQL expression computing the destination value; empty copies SourceColumn.
        /// </summary>
        public string Formula;
    }
}
