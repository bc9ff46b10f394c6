using System;
using System.Data;

namespace Calrivex.XmlSerialization
{
    /// <summary>
    /// Stands in for a DataColumn when a data table is saved: the column itself is not written
    /// (see SerializerSettings), its name, caption and data type are, and reading them back
    /// rebuilds DataColumn.
    /// </summary>
    public class ColumnSubstitute
    {
        private DataColumn dataColumn = new DataColumn();

        public DataColumn DataColumn
        {
            get { return dataColumn; }
            set { dataColumn = value; }
        }

        public string ColumnName
        {
            get { return dataColumn.ColumnName; }
            set { dataColumn.ColumnName = value; }
        }

        public string Caption
        {
            get { return dataColumn.Caption; }
            set { dataColumn.Caption = value; }
        }

        /// <summary>
        /// Full name of the column's data type; a name that cannot be resolved leaves the type
        /// unchanged.
        /// </summary>
        public string DataType
        {
            get { return dataColumn.DataType.FullName; }
            set
            {
                Type t = Type.GetType(value);
                if (t == null)
                {
                    foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        t = a.GetType(value);
                        if (t != null) break;
                    }
                }
                if (t != null)
                    dataColumn.DataType = t;
            }
        }
    }
}
