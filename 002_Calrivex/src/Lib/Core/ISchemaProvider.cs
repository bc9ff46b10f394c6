/*
 * Schema access through a DataSet property, a DataSet method and a table chosen by an argument
 * array.
 */
using System.Data;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core;

namespace Calrivex.Lib.Core
{
    public interface ISchemaProvider
    {
        DataSet Schema { get; } 
        DataSet GetSchemaDataSet();
        DataTable GetSchemaTable(object[] args);
    }
}
