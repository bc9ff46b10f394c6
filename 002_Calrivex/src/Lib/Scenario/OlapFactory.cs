/*
 * Reads measure bindings from an Analysis Services cube and builds scenario copies of them next to
 * the originals. The constructor connects once and resolves the database and cube, which every
 * later method uses through shared fields. GetMeasures records each measure's source table and
 * column per partition. CreateMeasures walks the configured originals and, per source, adds plan
 * version and plan fact tables to the data source view, copies keys and relations, then creates
 * the version dimension, a suffixed measure group and measure, and links them. Process then
 * reprocesses the database.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows.Threading;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Scenario;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.AnalysisServices;
using System.IO.Pipes;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;

namespace Calrivex.Lib.Scenario
{
    public class OlapFactory
    {
        OlapConfiguration Settings;
        Server srv;
        Database db;
        Cube cube;


        public OlapFactory(OlapConfiguration settings)
        {
            Settings = settings;

            srv = new Server();
            // The connection stays open on srv for the factory's lifetime; db and cube are
            // resolved from the configured names.
            srv.Connect(settings.ConnectionData.ConstructConnectionString());
            db = srv.Databases[settings.ConnectionData.Database];
            cube = db.Cubes.FindByName(settings.ConnectionData.Cube);
        }


        /// <summary>
        /// Returns one MeasureInfo per cube measure. Each measure is added before its binding is
        /// checked, so a measure without a column binding still appears, with HasColumnBinding
        /// false and no sources. A column-bound measure gets one MeasureDataSource per partition of
        /// its group, and the flags record how far that binding could be resolved.
        /// </summary>
        public List<MeasureInfo> GetMeasures()
        {
            List<MeasureInfo> retVal = new List<MeasureInfo>();
            foreach (Measure m in cube.AllMeasures)
            {
                MeasureGroup mg = m.Parent;

                MeasureInfo mi = new MeasureInfo()
                    {
                        Id = m.ID,
                        Name = m.Name,
                        MeasureGroup = mg.Name,
                        MeasureGroupId = mg.ID,
                        DisplayFolder = m.DisplayFolder,
                        Expression = m.MeasureExpression,
                    };
                retVal.Add(mi);

                if (!(m.Source.Source is ColumnBinding))
                    continue;
                mi.HasColumnBinding = true;

                ColumnBinding cb = m.Source.Source as ColumnBinding;

                foreach (Partition p in mg.Partitions)
                {
                    DataSource ds = p.DataSource;
                    DataSourceView dsv = p.DataSourceView;
                    // A partition without a data source view is only logged; its DataSourceViewID
                    // stays null.
                    if (dsv == null)
                        Utility.Log("OlapFactory: No DataSourceView for Partition '{0}' of MeasureGroup '{1}'.", p.Name, mg.Name);

                    // Database
                    string database = string.Empty;
                    // Takes the text after the first '=' of the part matching "initial catalog"
                    // case-insensitively, so "Data Source=S;Initial Catalog=Sales" gives "Sales".
                    // Any exception is swallowed and leaves the name empty.
                    try
                    {
                        if (ds.ConnectionString.ToLower().Contains("initial catalog"))
                        {
                            string[] cs_pairs = ds.ConnectionString.Split(';');
                            foreach (string cs_pair in cs_pairs)
                            {
                                if (!cs_pair.ToLower().Contains("initial catalog"))
                                    continue;

                                database = cs_pair.Substring(cs_pair.IndexOf('=') + 1);
                                if (database[database.Length - 1] == ';')
                                    database = database.Substring(database.Length - 1);
                                break;
                            }
                        }
                    }
                    catch { }

                    MeasureDataSource mds = new MeasureDataSource()
                    {
                        PartitionID = p.ID,
                        DataSourceID = ds.ID,
                        ConnectionString = ds.ConnectionString,
                        DataSourceViewID = dsv != null ? dsv.ID : null,
                        Database = database,
                    };
                    mi.Sources.Add(mds);

                    if (!(p.Source is DsvTableBinding))
                        Utility.Log("OlapFactory: No DataSourceView for Partition '{0}' of MeasureGroup '{1}'.", p.Name, mg.Name);
                    else
                    {
                        mds.HasTableBinding = true;

                        DsvTableBinding binding = p.Source as DsvTableBinding;
                        DataTable cw = dsv.Schema.Tables[binding.TableID];
                        string tableType = cw.ExtendedProperties["TableType"] as string;
                        mds.DataSourceViewTableID = cw.TableName;
                        // Only plain tables and views are accepted; any other table type leaves
                        // HasValidTable false and skips the column lookup.
                        if (tableType != "Table" && tableType != "View")
                            continue;

                        string schema = cw.ExtendedProperties["DbSchemaName"] as string;
                        string table = cw.ExtendedProperties["DbTableName"] as string;
                        string column = cw.Columns[cb.ColumnID].ExtendedProperties["DbColumnName"] as string;

                        mds.Schema = schema;
                        mds.Name = table;
                        mds.Type = tableType;
                        mds.Column = column;
                        mds.HasValidTable = true;

                        // A column marked IsLogical is reported through
                        // RENDARA.DispatchUserException, and HasValidColumn stays false for it.
                        if (cw.Columns[cb.ColumnID].ExtendedProperties.ContainsKey("IsLogical"))
                            RENDARA.DispatchUserException(new Exception(string.Format("Can't use logical column ({0}) for planning.", cb.ColumnID)), true);
                        else
                            mds.HasValidColumn = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Expects Settings.OriginalMeasures to hold MeasureInfo entries with resolved Sources, as
        /// GetMeasures builds them; they are copied in list order.
        /// </summary>
        public void CreateMeasures()
        {
            foreach (MeasureInfo orig in Settings.OriginalMeasures)
                AddPlanMeasure(orig);
        }

        /// <summary>
        /// Builds the scenario copy of one measure, once per source. The order matters: the plan
        /// tables must be in the view and saved with dsv.Update before the dimension and measure
        /// can bind to them through CreateDataItem. LinkPlanVersions needs both the version
        /// dimension and the scenario partition created by the earlier steps, and the cube is
        /// updated after each step.
        /// </summary>
        private void AddPlanMeasure(MeasureInfo mi)
        {
            string factName, factId;
            foreach (MeasureDataSource mds in mi.Sources)
            {
                // With Name "Sales" and the default settings, factName is "Sales_Scenario" and
                // factId is "BusinessInsights_Sales_Scenario".
                factName = mds.Name + Settings.ScenarioSuffix;
                factId = Settings.PlanSchema + '_' + mds.Name + Settings.ScenarioSuffix;

                DataSourceView dsv = db.DataSourceViews[mds.DataSourceViewID];

                // FindTable throws if the source table is not in this view under the recorded
                // schema and name.
                DataTable original = FindTable(dsv, mds.Schema, mds.Name);
                DataTable version = AddPlanVersion(dsv, mds);
                DataTable pf = AddFact(dsv, mds.SqlConnectionString, factName, factId);

                // Keys and relations come from the original table, so the plan fact table joins
                // the same tables.
                AddConstraints(dsv, pf, original);
                AddRelations(dsv, pf, original);

                dsv.Update();

                CreatePlanVersions(dsv);

                cube.Update(UpdateOptions.ExpandFull | UpdateOptions.AlterDependents);

                CreateMeasure(dsv, mi, factName, factId);

                cube.Update(UpdateOptions.ExpandFull | UpdateOptions.AlterDependents);

                LinkPlanVersions(dsv);

                cube.Update(UpdateOptions.ExpandFull | UpdateOptions.AlterDependents);
            }

            Measure m = cube.MeasureGroups[mi.MeasureGroupId].Measures[mi.Id];
        }

        /// <summary>
        /// Attaches the version dimension to the cube, adding the cube dimension with the database
        /// dimension's ID if it is missing. It then links the dimension to every measure group that
        /// lacks it and has a partition keyed by ScenarioSuffix, which is the partition
        /// CreateMeasure adds. Each link uses the version attribute as granularity, keyed on the
        /// version column of that partition's fact table.
        /// </summary>
        private void LinkPlanVersions(DataSourceView dsv)
        {
            // Add Measure Group Dimension
            Dimension dim = db.Dimensions.FindByName(Settings.PlanVersionsTable);
            CubeDimension cdim = cube.Dimensions.FindByName(Settings.PlanVersionsTable);
            if (cdim == null)
                cdim = cube.Dimensions.Add(dim.ID, dim.Name, dim.ID);

            foreach (MeasureGroup mg in cube.MeasureGroups)
            {
                if (mg.Dimensions.Contains(cdim.ID))
                    continue;
                if (!mg.Partitions.Contains(Settings.ScenarioSuffix))
                    continue;

                RegularMeasureGroupDimension md = mg.Dimensions.Add(cdim.ID);

                // Add Measure Group Dimension Attribute
                MeasureGroupAttribute mga = md.Attributes.Add(dim.Attributes.GetByName(Settings.PlanVersionColumnName).ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(dsv, ((DsvTableBinding)mg.Partitions[Settings.ScenarioSuffix].Source).TableID, Settings.PlanVersionColumnName));
            }
        }

        /// <summary>
        /// Adds the suffixed measure to a suffixed copy of the original measure group, reusing the
        /// group if it already exists; mi.Id "M1" in group "G1" gives "M1_Scenario" in
        /// "G1_Scenario". If the measure is already there, nothing changes.
        /// </summary>
        private void CreateMeasure(DataSourceView dsv, MeasureInfo mi, string factName, string factId)
        {
            // Next for existing MeasureGroup
            string measureName = mi.Name + Settings.ScenarioSuffix;
            string measureId = mi.Id + Settings.ScenarioSuffix;
            string measureGroupId = mi.MeasureGroupId + Settings.ScenarioSuffix;
            string measureGroup = mi.MeasureGroup + Settings.ScenarioSuffix;
            // Only the first source's column is used; the plan fact column is the original column
            // name plus the suffix.
            string columnName = mi.Sources[0].Column + Settings.ScenarioSuffix;
            string partitionId = Settings.ScenarioSuffix;
            bool measureGroupExists = false;

            MeasureGroup mgCreated = null;
            MeasureGroup mgOriginal = cube.MeasureGroups[mi.MeasureGroupId];

            mgCreated = cube.MeasureGroups.FindByName(measureGroup);
            if (mgCreated != null)
            {
                if (mgCreated.Measures.Contains(measureId))
                    return;
                measureGroupExists = true;
            }
            else
            {
                mgCreated = cube.MeasureGroups.Add(measureGroup, measureGroupId);
                mgCreated.StorageMode = mgOriginal.StorageMode;
                mgCreated.ProcessingMode = mgOriginal.ProcessingMode;
                mgCreated.Type = mgOriginal.Type;
                mgCreated.IgnoreUnrelatedDimensions = mgOriginal.IgnoreUnrelatedDimensions;
            }


            Measure mOriginal = mgOriginal.Measures[mi.Id];
            Measure mNew = mgCreated.Measures.Add(measureName, measureId);
            // The new measure aggregates and formats like the original but reads the plan fact
            // table.
            mNew.AggregateFunction = mOriginal.AggregateFunction;
            mNew.FormatString = mOriginal.FormatString;
            mNew.Source = CreateDataItem(dsv, factName, columnName);

            // Dimension links are copied only into a newly created group. The column-bound key
            // columns of each copy are pointed at the plan fact table, which must carry the same
            // key column names as the original.
            if (!measureGroupExists)
            {
                // Add Measure Group dimensions
                foreach (MeasureGroupDimension mgd in mgOriginal.Dimensions)
                {
                    RegularMeasureGroupDimension dimension = mgd as RegularMeasureGroupDimension;
                    if (dimension == null)
                        continue;
                    RegularMeasureGroupDimension rd = new RegularMeasureGroupDimension(dimension.CubeDimensionID);
                    dimension.CopyTo(rd);
                    mgCreated.Dimensions.Add(rd);

                    foreach (MeasureGroupAttribute mga in rd.Attributes)
                        foreach (DataItem di in mga.KeyColumns)
                            if (di.Source is ColumnBinding)
                                (di.Source as ColumnBinding).TableID = factName;
                }
            }

            mgCreated.Update(UpdateOptions.ExpandFull | UpdateOptions.AlterDependents);

            // Add Partion if doesn't exists
            if (!measureGroupExists)
            {
                Partition p;
                if (mgCreated.Partitions.Contains(partitionId))
                    p = mgCreated.Partitions[partitionId];
                else
                {
                    p = mgCreated.Partitions.Add(partitionId);
                    p.StorageMode = StorageMode.Molap;
                    p.Source = new DsvTableBinding(dsv.ID, factName);
                    p.Update(UpdateOptions.ExpandFull | UpdateOptions.AlterDependents);
                }
            }

        }

        /// <summary>
        /// Creates the version dimension once per database; an existing dimension with that name is
        /// reused untouched. Its single attribute is both key and name, read from the version
        /// column of the plan version table, ordered by key, and unknown members are shown.
        /// </summary>
        private void CreatePlanVersions(DataSourceView dsv)
        {
            Dimension dimPlanVersion = db.Dimensions.FindByName(Settings.PlanVersionsTable);
            if (dimPlanVersion != null)
                return;

            dimPlanVersion = db.Dimensions.Add(Settings.PlanVersionsTable);
            dimPlanVersion.Type = DimensionType.Scenario;
            dimPlanVersion.UnknownMember = UnknownMemberBehavior.Visible;
            dimPlanVersion.Source = new DataSourceViewBinding(dsv.ID);
            dimPlanVersion.StorageMode = DimensionStorageMode.Molap;

            DimensionAttribute dimAttr = dimPlanVersion.Attributes.Add(Settings.PlanVersionColumnName);
            dimAttr.Usage = AttributeUsage.Key;
            dimAttr.Type = AttributeType.Quarters;
            dimAttr.OrderBy = OrderBy.Key;
            dimAttr.KeyColumns.Add(CreateDataItem(dsv, Settings.PlanVersionsTable, Settings.PlanVersionColumnName));
            dimAttr.NameColumn = CreateDataItem(dsv, Settings.PlanVersionsTable, Settings.PlanVersionColumnName);
            dimPlanVersion.Update();
        }

        /// <summary>
        /// Binds a column of a table in the plan schema only, so tableName must be the fact or
        /// version table. FindTable throws when the table is absent; the column's .NET type is
        /// mapped to an OLE DB type.
        /// </summary>
        private DataItem CreateDataItem(DataSourceView dsv, string tableName, string columnName)
        {
            DataTable dt = FindTable(dsv, Settings.PlanSchema, tableName);

            if (!dt.Columns.Contains(columnName))
                RENDARA.DispatchException(new Exception(string.Format("Column '{0}' not found in '{1}'.", columnName, tableName)), true);

            DataColumn dc = dt.Columns[columnName];
            return new DataItem(tableName, columnName, OleDbTypeConverter.GetRestrictedOleDbType(dc.DataType));
        }

        /// <summary>
        /// Gives the plan fact table the original's primary key, matching columns by name; an
        /// original without a key leaves the plan table keyless.
        /// </summary>
        private void AddConstraints(DataSourceView dsv, DataTable pf, DataTable original)
        {
            if (original.PrimaryKey == null || original.PrimaryKey.Length < 1)
                return;

            List<DataColumn> newKey = new List<DataColumn>();
            foreach (DataColumn c in original.PrimaryKey)
                newKey.Add(pf.Columns[c.ColumnName]);

            pf.PrimaryKey = newKey.ToArray();
        }

        /// <summary>
        /// Mirrors each relation of the original table onto the plan table, matching columns by
        /// name. Where the original is the child, the plan table becomes the child of the same
        /// parent columns; where it is the parent, the plan table becomes the parent of the same
        /// child columns.
        /// </summary>
        private void AddRelations(DataSourceView dsv, DataTable plan, DataTable original)
        {
            DataSet ds = dsv.Schema;

            // Copy and recompose childer relations
            List<DataRelation> newRelations = new List<DataRelation>();
            foreach (DataRelation rl in ds.Relations)
            {
                if (object.ReferenceEquals(original, rl.ChildTable))
                {
                    List<DataColumn> newColumns = new List<DataColumn>();
                    foreach (DataColumn c in rl.ChildColumns)
                        newColumns.Add(plan.Columns[c.ColumnName]);

                    // With a null name the relations collection assigns a default name; true also
                    // creates the matching key constraints.
                    DataRelation r = new DataRelation(null, rl.ParentColumns, newColumns.ToArray(), true);
                    newRelations.Add(r);
                }

                if (object.ReferenceEquals(original, rl.ParentTable))
                {
                    List<DataColumn> newColumns = new List<DataColumn>();
                    foreach (DataColumn c in rl.ParentColumns)
                        newColumns.Add(plan.Columns[c.ColumnName]);

                    DataRelation r = new DataRelation(null, newColumns.ToArray(), rl.ChildColumns, true);
                    newRelations.Add(r);
                }
            }

            foreach (DataRelation rl in newRelations)
            {
                DataRelation r = rl;
                ds.Relations.Add(r);
            }

            // Add relationship with plan version table
            DataTable dt = FindTable(dsv, Settings.PlanSchema, Settings.PlanVersionsTable);
            DataRelation rnew = new DataRelation(null,
                dt.Columns[Settings.PlanVersionColumnName],
                plan.Columns[Settings.PlanVersionColumnName],
                true);

            ds.Relations.Add(rnew);
        }

        /// <summary>
        /// Returns the first table whose DbTableName and DbSchemaName extended properties exactly
        /// equal the arguments (case-sensitive); tables lacking these properties never match.
        /// Throws when no table matches.
        /// </summary>
        private DataTable FindTable(DataSourceView dsv, string schema, string table)
        {
            foreach (DataTable dt in dsv.Schema.Tables)
                if ((string)dt.ExtendedProperties["DbTableName"] == table)
                    if ((string)dt.ExtendedProperties["DbSchemaName"] == schema)
                        return dt;

            throw new Exception(string.Format("Table [{0}].[{1}] not found in data source view '{2}' schema.", schema, table, dsv.ID));
        }

        /// <summary>
        /// Removes the matching table together with its relations and constraints, because a
        /// DataSet does not remove a table that relations still reference. Does nothing when no
        /// table matches.
        /// </summary>
        private void RemoveFromDsv(DataSourceView dsv, string schema, string table)
        {
            // Table and its relations
            foreach (DataTable dt in dsv.Schema.Tables)
                if ((string)dt.ExtendedProperties["DbTableName"] == table)
                    if ((string)dt.ExtendedProperties["DbSchemaName"] == schema)
                    {
                        // Removing a relation from the DataSet also drops it from
                        // dt.ChildRelations, so this loop ends. The child table's constraint
                        // carrying the relation's name is removed first.
                        while (dt.ChildRelations.Count > 0)
                        {
                            DataRelation rr = dt.ChildRelations[0];
                            dsv.Schema.Tables[rr.ChildTable.TableName].Constraints.Remove(rr.RelationName);
                            dsv.Schema.Relations.Remove(rr);
                        }

                        while (dt.ParentRelations.Count > 0)
                        {
                            dsv.Schema.Relations.Remove(dt.ParentRelations[0]);
                        }

                        dt.Constraints.Clear();
                        dsv.Schema.Tables.Remove(dt);
                        break;
                    }
        }

        /// <summary>
        /// Rebuilds the plan fact table in the view: any earlier copy is removed, then its schema
        /// is read with a query that returns no rows. The extended properties let FindTable treat
        /// it as a table in the plan schema.
        /// </summary>
        private DataTable AddFact(DataSourceView dsv, string sqlConnectionString, string factName, string factId)
        {
            RemoveFromDsv(dsv, Settings.PlanSchema, factName);

            // QuoteName doubles ']', so "a]b" becomes [a]]b] and stays inside its brackets.
            string sql = string.Format("select * from [{0}].[{1}] where 1 = 0", DbObjInfo.QuoteName(Settings.PlanSchema), DbObjInfo.QuoteName(factName));
            SqlDataAdapter sda = new SqlDataAdapter(sql, sqlConnectionString);

            DataTable[] r = sda.FillSchema(dsv.Schema, SchemaType.Mapped, factName);
            DataTable dt = r[0];

            dt.ExtendedProperties.Add("TableType", "Table");
            dt.ExtendedProperties.Add("DbSchemaName", Settings.PlanSchema);
            dt.ExtendedProperties.Add("DbTableName", factName);
            dt.ExtendedProperties.Add("FriendlyName", string.Format("{0} ({1})", factName, Settings.PlanSchema));
            return dt;
        }

        /// <summary>
        /// Returns the plan version table if the view already has it. Otherwise it reads the
        /// table's schema with a row-less query and tags it with the same extended properties as
        /// the fact table.
        /// </summary>
        internal DataTable AddPlanVersion(DataSourceView dsv, MeasureDataSource mds)
        {
            foreach (DataTable t in dsv.Schema.Tables)
                if ((string)t.ExtendedProperties["DbTableName"] == Settings.PlanVersionsTable)
                    if ((string)t.ExtendedProperties["DbSchemaName"] == Settings.PlanSchema)
                        return t;

            DbObjAddress src = new DbObjAddress() 
            { 
                ConnectionString = mds.SqlConnectionString,
                Database = mds.Database, 
                Schema = Settings.PlanSchema, 
                Name = Settings.PlanVersionsTable
            };

            // src formats through DbObjInfo.ToString, so the defaults give
            // [BusinessInsights].[ScenarioVersions]; Database does not appear in that text.
            string sql = string.Format("select * from {0} where 1 = 0", src);
            SqlDataAdapter sda = new SqlDataAdapter(sql, src.SqlConnectionString);

            DataTable[] r = sda.FillSchema(dsv.Schema, SchemaType.Mapped, src.Name);
            DataTable dt = r[0];

            dt.ExtendedProperties.Add("TableType", "Table");
            dt.ExtendedProperties.Add("DbSchemaName", Settings.PlanSchema);
            dt.ExtendedProperties.Add("DbTableName", Settings.PlanVersionsTable);
            dt.ExtendedProperties.Add("FriendlyName", string.Format("{0} ({1})", Settings.PlanVersionsTable, Settings.PlanSchema));
            return dt;
        }

        /// <summary>
        /// Fully reprocesses the whole database, so the new dimension and partitions are loaded
        /// only when this runs after they are created.
        /// </summary>
        public void Process()
        {
            db.Process(ProcessType.ProcessFull);
        }
    }
}
