using System;
using System.Data;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// The data of a DataTableDataSource: the plain DataTable a SQL query filled.
    /// </summary>
    [Serializable]
    public class DataTableDataContainer : IDataContainer
    {
        private DataTable table;

        public DataTableDataContainer(DataTable table)
        {
            this.table = table;
        }

        public DataTable Table
        {
            get { return table; }
        }

        /// <summary>
        /// A container over a copy of the table (structure and rows).
        /// </summary>
        public IDataContainer Copy()
        {
            return new DataTableDataContainer(table == null ? null : table.Copy());
        }
    }
}
