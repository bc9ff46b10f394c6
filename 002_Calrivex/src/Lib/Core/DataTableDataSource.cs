/*
 * Wraps a DataTable as an IDataSource: the table constructor puts it in a DataTableDataContainer
 * that Data exposes, and every extra and fixed row and column count is zero.
 */
using Calrivex.Meta.Document;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Calrivex.Lib.Core
{
    [Serializable]
    public class DataTableDataSource : IDataSource
    {
        internal IDataContainer data;
        /// <summary>
        /// Held only for the DataStructure property; nothing in this class reads it.
        /// </summary>
        internal object dataStructure;

        
        /// <summary>
        /// Leaves data and dataStructure null until the Data and DataStructure setters assign them.
        /// </summary>
        public DataTableDataSource()
        {
        }

        public DataTableDataSource(DataTable dt)
        {
            data = new DataTableDataContainer(dt);
        }

        #region IDataSource Members

        public int ExtraRows
        {
            get { return 0; }
        }

        public int ExtraColumns
        {
            get { return 0; }
        }

        public int FixedRows
        {
            get { return 0; }
        }

        public int FixedColumns
        {
            get { return 0; }
        }

        public IDataContainer Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        public object DataStructure
        {
            get
            {
                return dataStructure;
            }
           set
            {
                dataStructure = value;
            }
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Throws NotSupportedException, so wrapping this source in a using block ends with that
        /// exception.
        /// </summary>
        public void Dispose()
        {
            throw new NotSupportedException();
        }

        #endregion
     }
}
