/*
 * Value kinds a query parameter can hold, including a logical operator.
 */
namespace Calrivex.Lib.Core
{
    public enum QueryParameterType
    {
        String,
        Long,
        Double,
        LogicalOperator
    }
}
