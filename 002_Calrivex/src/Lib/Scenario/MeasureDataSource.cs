/*
 * Describes one partition's source for a measure: model IDs, the database parsed from the
 * connection string, and the source table and column. IsValid requires all three Has flags.
 */
namespace Calrivex.Lib.Scenario
{
    public class MeasureDataSource
    {
        // From Model
        public string PartitionID;
        public string DataSourceID;
        public string DataSourceViewID;
        public string DataSourceViewTableID;
        public string ConnectionString;
        // From connection string
        public string Database;
        // From Data Source View
        public string Name;
        public string Type;
        public string Schema;
        public string Column;

        /// <summary>
        /// Drops every ';'-separated part that contains "provider=" (case and spaces ignored) and
        /// appends ';' to each kept part, so "Provider=P;Data Source=S" yields "Data Source=S;".
        /// </summary>
        public string SqlConnectionString
        {
            get
            {
                string r = string.Empty;
                string[] parts = ConnectionString.Split(';');
                foreach (string part in parts)
                {
                    if (part.ToLower().Replace(" ", "").Contains("provider="))
                        continue;
                    r += part + ";";
                }
                return r;
            }
        }

        public bool HasTableBinding;
        public bool HasValidTable;
        public bool HasValidColumn;

        public bool IsValid { get { return HasTableBinding && HasValidTable && HasValidColumn; } }
    }
}
