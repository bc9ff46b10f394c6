using System;
using System.Data;
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Storage
{
    /// <summary>
    /// This class represents an identification of a record in the table. It has a reference
    /// to the field name in the table and the value for it.
    /// </summary>
    public class RecordIdentification : Calrivex.Lib.Objects.Objekt
    {
        /// <summary>
        /// Identifies one record by table, field and value; Oznaka and Naziv are set from these
        /// only in the three-argument constructor and are not refreshed if the fields change later.
        /// </summary>
        public string Table;
        public string Field;
        public object Value;

        public RecordIdentifications Siblings = new RecordIdentifications();
        public RecordIdentifications Related = new RecordIdentifications();

        public RecordIdentification() { }
        public RecordIdentification(DataRow row, string field) : this(row.Table.TableName, field, row[field]) { }
        /// <summary>
        /// Uses only the first primary key column and throws when the table has no primary key.
        /// </summary>
        public RecordIdentification(DataRow row) : this(row.Table.TableName, row.Table.PrimaryKey[0].ColumnName, row[row.Table.PrimaryKey[0].ColumnName]) { }
        public RecordIdentification(string table, string field, object value)
        {
            this.Table = table;
            this.Field = field;
            this.Value = value;

            GenerateID();
        }
        private void GenerateID()
        {
            // Example: table "Orders", field "Id", value 7 gives Oznaka "Orders.Id" and Naziv "7";
            // a null value gives an empty Naziv.
            Oznaka = string.Format("{0}.{1}", this.Table, this.Field);
            Naziv = (this.Value != null) ? this.Value.ToString() : string.Empty;
        }
        /// <summary>
        /// Convert.ToInt32 gives 0 for a null value and throws for text that is not a number.
        /// </summary>
        public static implicit operator int(RecordIdentification r) { return Convert.ToInt32(r.Value); }
        /// <summary>
        /// Unlike Naziv, a null value converts to null, not to an empty string.
        /// </summary>
        public static implicit operator string(RecordIdentification r) { return (r.Value != null) ? r.Value.ToString() : null; }
    }

    /// <summary>
    /// Kolekcija ovih objekata je kolekcija RI objekata... 
    /// </summary>
    public class RecordIdentifications : Calrivex.Lib.Objects.Lista<RecordIdentification> { }
}
