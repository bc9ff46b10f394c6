/*
 * Builds a scenario fact table from a SQL Server table or view and fills it with that source's
 * rows, each tagged with a plan version. CreateFactAsync runs CreateDw on a task, and CreateDw
 * calls Initialize, CreateTables and LoadData in that order. Initialize opens the SMO objects and
 * resets measureColumnsMap. CreateTables uses SMO to build the plan schema, the fact table, its
 * checks, foreign keys, indexes and the plan versions table, and it fills measureColumnsMap.
 * LoadData then uses that map and dstTable to build a SELECT and bulk copy the rows. Progress goes
 * out through OnRowsCopied and the end of a run through OnCompleted.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace Calrivex.Lib.Scenario
{
    /// <summary>
    /// One instance serves one source and one plan version; its fields carry state from Initialize
    /// through CreateTables to LoadData.
    /// </summary>
    public class DwFactory
    {
        /// <summary>
        /// Raised from LoadData: once with a fixed 50 of 100 while a view's rows are counted, then
        /// every NotifyAfter rows during the bulk copy.
        /// </summary>
        public event RowsCopied OnRowsCopied;

        /// <summary>
        /// Raised by CreateDw after LoadData returns, even when LoadData stopped early on
        /// cancellation and returned false.
        /// </summary>
        public event Completed OnCompleted;

        /// <summary>
        /// percentDone is rowsCopied divided by rowsTotal, times 100; msg is null for bulk copy
        /// notifications.
        /// </summary>
        public delegate void RowsCopied(DwFactory factory, double rowsCopied, double rowsTotal, int percentDone, string msg);

        public delegate void Completed(DwFactory factory);
  
        /// <summary>
        /// Written into the plan version column of every copied row and into the plan versions
        /// table; a null value is sent as an empty string.
        /// </summary>
        private String planVersionValue;

        internal DwConfiguration Settings;

        /// <summary>
        /// One connection used both by the SMO server and by the SqlCommands and data reader in
        /// LoadData.
        /// </summary>
        private SqlConnection conn;

        private Server srv;

        private Database db;

        /// <summary>
        /// Dynamic because it holds either an SMO Table or a View; CreateChecks and
        /// CreateForeignKeys test for Table before reading members a view lacks.
        /// </summary>
        private dynamic srcObject;

        /// <summary>
        /// Set by CreateTables; LoadData reads its columns to build the bulk copy mappings, so
        /// CreateTables must run first.
        /// </summary>
        private Table dstTable;

        /// <summary>
        /// Keyed by source column name and filled in CreateColumns; BuildSelect and LoadData read
        /// it. A second Add for the same key would throw, so Initialize recreates it on each run.
        /// </summary>
        private Dictionary<String, ScenarioFormula> measureColumnsMap;

        /// <summary>
        /// Names the destination table. For example, source Sales with suffix _Scn gives Sales_Scn
        /// in the plan schema of the source database.
        /// </summary>
        private DwScenarioDefinition factTable;

        /// <summary>
        /// Divisor for the progress percentage in bc_SqlRowsCopied.
        /// </summary>
        private double rowsInSource = 0;

        /// <summary>
        /// Only records names here; no server objects are created until Initialize runs.
        /// </summary>
        public DwFactory(String planVersionValue, DwConfiguration dws)
        {
            this.planVersionValue = planVersionValue;

            Settings = dws;

            factTable = new DwScenarioDefinition
            {
                Database = Settings.Source.Database,
                Schema = Settings.PlanSchema,
                Name = Settings.Source.Name + dws.ScenarioSuffix
            };
        }

        public string FactName
        {
            get
            {
                return factTable.FullPath;
            }
        }

        /// <summary>
        /// The same token is checked in LoadData before mapping each column and before opening the
        /// reader, and it is passed to WriteToServerAsync.
        /// </summary>
        internal void Cancel()
        {
            Settings.CancelToken.Cancel();
        }


        /// <summary>
        /// Exceptions from CreateDw come back through the await.
        /// </summary>
        public async Task<bool> CreateFactAsync()
        {
            var r = new Task<bool>(CreateDw, Settings.CancelToken.Token);
            r.Start();

            bool ret = await r;

            return ret;
        }

        /// <summary>
        /// The order matters: LoadData needs conn and srcObject from Initialize, and dstTable and
        /// measureColumnsMap from CreateTables. Returns true whenever no exception is thrown, even
        /// when LoadData returns false.
        /// </summary>
        internal bool CreateDw()
        {
            Initialize();

            CreateTables();

            LoadData();

            if (OnCompleted != null) OnCompleted(this);
            
            return true;
        }

        /// <summary>
        /// Any Source.Type other than "Table" is looked up among views.
        /// </summary>
        private bool Initialize()
        {
            measureColumnsMap = new Dictionary<string, ScenarioFormula>();

            conn = new SqlConnection(Settings.Source.SqlConnectionString);
            srv = new Server(new ServerConnection(conn));

            db = srv.Databases[Settings.Source.Database];


            if (Settings.Source.Type == "Table")
            {
                srcObject = db.Tables[Settings.Source.Name, Settings.Source.Schema];
            }
            else
            {
                srcObject = db.Views[Settings.Source.Name, Settings.Source.Schema];
            }
            return true;
        }

        internal bool CreateTables()
        {
            // definition of the schema and tables should be atomic operation.
            using (var scope = new TransactionScope())
            {

                // 1. Schema check and creation specificaly for the database that we are working in.
                if (!db.Schemas.Contains(Settings.PlanSchema))
                {
                    // Created only when missing, so later runs reuse the schema.
                    var scema = new Microsoft.SqlServer.Management.Smo.Schema(db, Settings.PlanSchema);
                    db.Schemas.Add(scema);
                    scema.Create();
                }


                // 2. Create Scenario Fact table. 

                dstTable = CreateTable(srcObject);

                // Checks, foreign keys and indexes are added after CreateTable, because each one
                // is created against the existing destination table.
                CreateChecks(srcObject, dstTable);

                CreateForeignKeys(srcObject, dstTable);

                CreateIndexes(srcObject, dstTable);

                // The plan versions table, and the fact table's foreign key to it, are built only
                // on the run that first creates that table.
                if (!db.Tables.Contains(Settings.PlanVersionsTable, Settings.PlanSchema))
                    CreatePlanVersionsTable(dstTable);

                // Marks the scope for commit when it is disposed; an exception before this line
                // leaves the scope uncommitted.
                scope.Complete();
            }


            return true;
        }

        /// <summary>
        /// Every source column is selected under its own name. A mapped planning column also adds a
        /// second expression under its destination name, either its formula text or a plain copy of
        /// its source column. For example, Amount with destination Amount_Scn and no formula adds
        /// "[Amount] as [Amount_Scn], ".
        /// </summary>
        private string BuildSelect()
        {
            string sqlSelect = string.Empty;
            foreach (Column c in srcObject.Columns)
            {
                sqlSelect += string.Format("[{0}] as [{0}], ",
                    c.Name);
                if (measureColumnsMap.ContainsKey(c.Name))
                {
                    var formula = measureColumnsMap[c.Name];
                    if (!string.IsNullOrEmpty(formula.Formula))
                    {
                        sqlSelect += string.Format("{0} as [{1}], ",
                            formula.Formula, formula.DestinationColumn);
                    }
                    else
                    {
                        sqlSelect += string.Format("[{0}] as [{1}], ",
                            formula.SourceColumn, formula.DestinationColumn);
                    }
                }

            }

            // The trailing ", " after the last column is followed by @planVersion, which becomes
            // the plan version column. The source is written into the query through its string
            // form.
            return string.Format("select {0} @planVersion as {1} from {2}",
                sqlSelect,
                Settings.PlanVersionColumnName, this.Settings.Source);
        }

        /// <summary>
        /// Copies every source row into the fact table. Returns false only when cancellation is
        /// seen before the copy starts.
        /// </summary>
        private bool LoadData()
        {

            // first we need to add plan version to the PlanVersions tbale (if does not exists)
            string sql = string.Format(
                @"IF not EXISTS (select 1 from [{0}].[{1}] where {2} = @planVersion)
begin
insert into [{0}].[{1}] select @planVersion
end
",
                Settings.PlanSchema,
                Settings.PlanVersionsTable,
                Settings.PlanVersionColumnName);
            // Makes sure the version row exists before any fact row refers to it, which the
            // foreign key from CreatePlanVersionsTable requires.
            var cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@planVersion", planVersionValue ?? string.Empty);
            int r = cmd.ExecuteNonQuery();

            // The bulk copy opens its own connection from the connection string. With
            // UseInternalTransaction, each batch is committed in its own transaction.
            var bc = new SqlBulkCopy(Settings.Source.SqlConnectionString,
                    SqlBulkCopyOptions.KeepIdentity | SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.UseInternalTransaction);

            bc.DestinationTableName = this.factTable.FullPath;

            // this is mantatory, we read all columns from source including computed ones. Here we choose
            // only field to be sent to the new table
            foreach (Column c in dstTable.Columns)
            {
                // Cancellation here stops the run before any row is written.
                if (Settings.CancelToken.IsCancellationRequested) return false;

                // Computed columns are filled by the server, so they cannot take copied values.
                if (c.Computed)
                {
                    continue;
                }

                // The paging column is an identity, so the server numbers it.
                if (c.Name == Settings.PagingColumnName)
                {
                    continue;
                }

                // skip scenario values for this columns (if any)
                if (c.Name.EndsWith(Settings.ScenarioSuffix)) continue;

                // Any other column maps by the same name in the reader and in the table.
                bc.ColumnMappings.Add(c.Name, c.Name);
            }
            // Planning destination columns are mapped here; their names match the aliases
            // BuildSelect gives them.
            foreach (var ssc in measureColumnsMap.Values)
            {
                bc.ColumnMappings.Add(ssc.DestinationColumn, ssc.DestinationColumn);
            }

            // and Plan Version column. 
            // Note that this should be source independant. i.e we should add this column even
            // when user wants to add scenario manually.

            bc.ColumnMappings.Add(Settings.PlanVersionColumnName, Settings.PlanVersionColumnName); // pview is added in FACT

            bc.BatchSize = Settings.BatchSize;
            bc.BulkCopyTimeout = Settings.BulkCopyTimeout;
            bc.NotifyAfter = Settings.NotifyAfter;

            // Subscribing only when someone listens lets bc_SqlRowsCopied call OnRowsCopied
            // without a null check.
            if (OnRowsCopied != null)
                bc.SqlRowsCopied += bc_SqlRowsCopied;

            // Calculate number of rows in the source.
            if (srcObject is Microsoft.SqlServer.Management.Smo.Table)
            {
                // For tables, the row count SMO reports is used instead of running a count query.
                rowsInSource = srcObject.RowCountAsDouble;
            }
            else
            {
                if (OnRowsCopied != null)
                    OnRowsCopied(this, 0, 100, 50, "Please wait, calculating number of rows.");

                // Views get an explicit count, allowed up to 240 seconds.
                var sql2 = string.Format("select count(*) from {0}",
                                this.Settings.Source);
                var cmd2 = new SqlCommand(sql2, this.conn);
                cmd2.CommandTimeout = 240;
                object recCnt = cmd2.ExecuteScalar();
                rowsInSource = (int)recCnt;
            }

            sql = BuildSelect();


            cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@planVersion", planVersionValue ?? string.Empty);

            if (Settings.CancelToken.IsCancellationRequested) return false;
            // The reader streams rows from the shared connection straight into the bulk copy.
            var dr = cmd.ExecuteReader();

            var task = bc.WriteToServerAsync(dr, Settings.CancelToken.Token);

            // Blocks the worker thread until the copy ends; a failure or cancellation comes out of
            // Wait as an AggregateException.
            task.Wait();

            return true;

        }

        /// <summary>
        /// For example, 25000 rows copied of 100000 gives a percentDone of 25.
        /// </summary>
        private void bc_SqlRowsCopied(object sender, SqlRowsCopiedEventArgs e)
        {
            int percentDone = Convert.ToInt32((e.RowsCopied / rowsInSource) * 100);
            OnRowsCopied(this, e.RowsCopied, rowsInSource, percentDone, null);
        }

        /// <summary>
        /// Builds a table with one non-null nvarchar(64) version column under a primary key named
        /// "PK" plus the column name. It then links the fact table's version column to it. With
        /// fact Sales_Scn and table PlanVersions, the key is named Sales_Scn_PlanVersions.
        /// </summary>
        private Table CreatePlanVersionsTable(Table fact)
        {
            var t = new Table(db, Settings.PlanVersionsTable, Settings.PlanSchema);
            var c1 = new Column(t, Settings.PlanVersionColumnName, DataType.NVarChar(64));
            c1.Nullable = false;
            c1.Identity = false;
            t.Columns.Add(c1);

            var idx = new Index(t, string.Concat("PK", Settings.PlanVersionColumnName));
            t.Indexes.Add(idx);
            idx.IndexKeyType = IndexKeyType.DriPrimaryKey;
            idx.IsClustered = true;
            idx.IsUnique = true;
            idx.IgnoreDuplicateKeys = false;
            idx.IsClustered = false;
            idx.IndexedColumns.Add(new IndexedColumn(idx, c1.Name));
            // The table must exist before a foreign key can reference it.
            t.Create();

            // create foreign key in the fact table.
            string s = fact.Name + "_" + t.Name;
            var fk = new ForeignKey(fact, s);
            fk.ReferencedTable = t.Name;
            fk.ReferencedTableSchema = t.Schema;

            var fkc = new ForeignKeyColumn(fk, Settings.PlanVersionColumnName, Settings.PlanVersionColumnName);

            fk.Columns.Add(fkc);


            fk.Create();

            return t;
        }

        /// <summary>
        /// An existing fact table only gains missing columns through Alter. A new table also copies
        /// the source's ANSI_NULLS and QUOTED_IDENTIFIER settings.
        /// </summary>
        private Table CreateTable(dynamic sourceTable)
        {

            Table t;
            // check first
            if (db.Tables.Contains(factTable.Name, Settings.PlanSchema))
            {
                t = db.Tables[factTable.Name, Settings.PlanSchema];

                CreateColumns(sourceTable, t);
                t.Alter();
            }
            else
            {
                t = new Table(db, factTable.Name, factTable.Schema);
                CreateColumns(sourceTable, t);

                t.AnsiNullsStatus = sourceTable.AnsiNullsStatus;
                t.QuotedIdentifierStatus = sourceTable.QuotedIdentifierStatus;

                t.Create();
            }

            return t;

        }

        /// <summary>
        /// Adds columns in four passes: source copies, planning destination columns, plan version,
        /// and the paging identity. Existing columns are skipped, so a rerun adds only what is
        /// missing.
        /// </summary>
        private void CreateColumns(dynamic sourceTable, Table destinationTable)
        {
            // 1. Main source table columns
            foreach (Column sourceTableColumn in sourceTable.Columns)
            {
                if (destinationTable.Columns.Contains(sourceTableColumn.Name))
                    continue;

                var c = CreateColumn(destinationTable, sourceTableColumn, sourceTableColumn.Name);

                destinationTable.Columns.Add(c);
            }

            // 2. Planning Dimenions. (i.e columns with special Oracle EPM aliases)       
            foreach (Column c in sourceTable.Columns)
            {
                // Only columns listed in SourceColumnsForPlanning get a second, destination
                // column.
                if (!Settings.Source.SourceColumnsForPlanning.ContainsKey(c.Name))
                {
                    continue;
                }

                // remember this for the second time
                var ssc = Settings.Source.SourceColumnsForPlanning[c.Name];

                // Recorded even when the destination column already exists, so BuildSelect and the
                // mappings still include it.
                measureColumnsMap.Add(c.Name, ssc);

                if (destinationTable.Columns.Contains(ssc.DestinationColumn))
                {
                    continue; // already there, we need this column for checks only
                }

                // Forced nullable, whatever the source column allows.
                var fdc = CreateColumn(destinationTable, c, ssc.DestinationColumn, true);

                destinationTable.Columns.Add(fdc);
            }

            // 3. Plan Version column
            if (!destinationTable.Columns.Contains(Settings.PlanVersionColumnName))
            {
                var c = new Column(destinationTable, Settings.PlanVersionColumnName,
                    DataType.NVarChar(64));
                // Uses the collation of the source object's parent database.
                c.Collation = sourceTable.Parent.Collation;
                c.Nullable = false;
                c.Computed = false;

                destinationTable.Columns.Add(c);
            }
            
            // 4. Paging Column;
            if (!destinationTable.Columns.Contains(Settings.PagingColumnName))
            {
                // Identity paging column starting at 1, with a unique key named
                // PK_<table>_<column> added when no index of that name exists.
                var c = new Column(destinationTable, Settings.PagingColumnName,
                    DataType.BigInt);
                c.DataType = DataType.Int;
                c.Identity = true;
                c.IdentitySeed = 1;
                c.IdentityIncrement = 1;
                // Unique key
                var name = String.Format("PK_{0}_{1}",
                                         destinationTable.Name, c.Name);
                if (!destinationTable.Indexes.Contains(name))
                {
                    var index = new Index(destinationTable, name)
                    {
                        IndexKeyType = IndexKeyType.DriUniqueKey
                    };

                    index.IndexedColumns.Add(new IndexedColumn(index, c.Name));

                    destinationTable.Indexes.Add(index);
                }


                destinationTable.Columns.Add(c);
            }
        }

        /// <summary>
        /// Copies the source column's type, nullability, computed text, defaults and storage flags
        /// under a new name. A default constraint is renamed with the destination table as a
        /// prefix, e.g. Sales_Scn_DF_Amount for DF_Amount.
        /// </summary>
        private Column CreateColumn(
            Table destinationTable,
            Column source, string newColumnName, bool forceAllowNull = false)
        {
            var c = new Column(destinationTable,
                newColumnName, source.DataType);

            c.Collation = source.Collation;
            // When forceAllowNull is true the column is nullable; otherwise it follows the source
            // column.
            c.Nullable = forceAllowNull ? forceAllowNull : source.Nullable;
            c.Computed = source.Computed;
            c.ComputedText = source.ComputedText;
            c.Default = source.Default;
            if (source.DefaultConstraint != null)
            {
                var r = destinationTable.Name;
                var s = source.DefaultConstraint.Name;

                c.AddDefaultConstraint(r + "_" + s);
                c.DefaultConstraint.Text = source.DefaultConstraint.Text;
            }
            c.IsPersisted = source.IsPersisted;
            c.DefaultSchema = source.DefaultSchema;
            c.RowGuidCol = source.RowGuidCol;
            // FILESTREAM, sparse and column set flags are copied only when the server's major
            // version is 10 or higher.
            if (srv.VersionMajor >= 10)
            {
                c.IsFileStream = source.IsFileStream;
                c.IsSparse = source.IsSparse;
                c.IsColumnSet = source.IsColumnSet;
            }
            return c;
        }

        /// <summary>
        /// Only tables carry checks here; for a view this returns at once. Copies are named
        /// &lt;destination&gt;_&lt;check&gt;, and any that already exist are skipped.
        /// </summary>
        private void CreateChecks(dynamic sourceTable, Table destinationTable)
        {
            if (!(sourceTable is Table)) return;

            foreach (Check s in sourceTable.Checks)
            {
                var r = destinationTable.Name; 
                var t = s.Name;

                var q = r + "_" + t;

                if (destinationTable.Checks.Contains(q)) continue;

                var df = new Check(destinationTable, q);
                df.IsChecked = s.IsChecked;
                df.IsEnabled = s.IsEnabled;
                df.Text = s.Text;

                df.Create();

            }
        }
        /// <summary>
        /// Copies each source foreign key under the name &lt;destination&gt;_&lt;key&gt;, with the
        /// same referenced table, actions and column pairs. Keys that already exist are skipped.
        /// </summary>
        private void CreateForeignKeys(dynamic sourceTable, Table destinationTable)
        {
            if (!(sourceTable is Table)) return;

            foreach (ForeignKey s in sourceTable.ForeignKeys)
            {
                var r = destinationTable.Name;
                var t = s.Name;

                var q = r + "_" + t;

                if (destinationTable.ForeignKeys.Contains(q)) continue;

                var df = new ForeignKey(destinationTable, q);
                df.DeleteAction = s.DeleteAction;
                df.IsChecked = s.IsChecked;
                df.IsEnabled = s.IsEnabled;
                df.ReferencedTable = s.ReferencedTable;
                df.ReferencedTableSchema = s.ReferencedTableSchema;
                df.UpdateAction = s.UpdateAction;

                foreach (ForeignKeyColumn c in s.Columns)
                {
                    var r1 = c.ReferencedColumn;

                    var f = new ForeignKeyColumn(df, c.Name, r1);
                    df.Columns.Add(f);
                }

                df.Create();


            }
        }

        /// <summary>
        /// Copies the source's indexes under the name &lt;destination&gt;_&lt;index&gt;, with the
        /// same key type, options, filegroup and columns.
        /// </summary>
        private void CreateIndexes(dynamic sourceTable, Table destinationTable)
        {
            foreach (Index s in sourceTable.Indexes)
            {
                // Skips disabled indexes and non-clustered XML indexes.
                if (s.IsDisabled || (!s.IsDisabled && !s.IsClustered && s.IsXmlIndex))
                    continue;

                var r = destinationTable.Name;
                var t = s.Name;

                var q = r + "_" + t;

                if (destinationTable.Indexes.Contains(q)) continue;

                {
                    var idx = new Index(destinationTable, q);
                    idx.IndexKeyType = s.IndexKeyType;
                    idx.IsClustered = s.IsClustered;
                    idx.IsUnique = s.IsUnique;
                    idx.CompactLargeObjects = s.CompactLargeObjects;
                    idx.IgnoreDuplicateKeys = s.IgnoreDuplicateKeys;
                    idx.IsFullTextKey = s.IsFullTextKey;
                    idx.PadIndex = s.PadIndex;
                    idx.FileGroup = s.FileGroup;

                    foreach (IndexedColumn c in s.IndexedColumns)
                    {
                        var f = new IndexedColumn(idx, c.Name, c.Descending);
                        f.IsIncluded = c.IsIncluded;
                        idx.IndexedColumns.Add(f);
                    }

                    // Unique keys include the plan version, so each version can hold the same source keys.
                    if (idx.IsUnique || idx.IndexKeyType != IndexKeyType.None)
                        idx.IndexedColumns.Add(new IndexedColumn(idx, Settings.PlanVersionColumnName));

                    idx.Create();
                }

            }
        }
    }
}
