/*
 * Whether a report shows its table, its graph, or both.
 */
namespace Calrivex.Lib.Core
{
    public enum ReportDisplayMode
    {
        Both,
        Table,
        Graph
    }
}
