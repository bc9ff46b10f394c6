/*
 * Holds the names of the plan schema, the plan versions table and the paging column.
 */
namespace Calrivex.Lib.Scenario
{
    public interface IScenarioConfiguration
    {
        string PlanSchema { get; set; }

        string PlanVersionsTable { get; set; }

        string PagingColumnName { get; set; }
    }
}
