/*
 * Builds an in-memory Cube model from OLAP schema rowsets held as DataTables named Cubes,
 * Dimensions, Hierarchies, Levels, Measures, KPIs and Sets. The first CreateCube(Report) call for
 * a report loads the rowsets through the report's connection and caches the tables on the report.
 * Later calls build each cube from copies of that cache, while CreateCube(IConnection) always
 * fetches a fresh DataSet and leaves it in the CubeSchema field for the report overload to pick
 * up. Both overloads hand the DataSet to SetSchema, which sends Hyperion servers to
 * SetSchemaHyperion. Otherwise it reads cube properties, walks sorted level rows to grow the
 * dimension, hierarchy and level tree through GetOrCreateBaseOlapElement, loads measures at the
 * measures level, then adds KPI entries and named sets. Errors during a build go to
 * RENDARA.DispatchException, and the build time is logged.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Core;
using Calrivex.Lib.Storage;


namespace Calrivex.Lib.Factory
{
    /// <summary>
    /// Its only state is CubeSchema, which carries the DataSet from CreateCube(IConnection) back to
    /// CreateCube(Report) within a single call of the latter.
    /// </summary>
    public class CubeFactory
    {
        /// <summary>
        /// Written by CreateCube(IConnection) only after SetSchema has finished without throwing.
        /// CreateCube(Report) resets it to null before the call, reads it back afterwards and then
        /// clears its tables, so it holds useful data only between those steps.
        /// </summary>
        public System.Data.DataSet CubeSchema;
        /// <summary>
        /// Either builds the cube from the report's cached schema tables, or, when the report has
        /// none yet, loads them through the report's connection and fills the cache. The cache is
        /// filled only when the whole load and build succeeded.
        /// </summary>
        public Cube CreateCube(Report report)
        {
            Cube cube = new Cube();
            // First use for this report: nothing is cached yet, so the schema comes from the
            // server.
            if (report.CubeSchema == null)
            {
                // The reset lets the null check below tell a failed load from a stale result of an
                // earlier call on this instance.
                this.CubeSchema = null;
                // On failure the connection overload returns the cube as far as it got, and
                // CubeSchema stays null.
                cube = CreateCube(report.Connection);
                // A null CubeSchema means the load or build threw, so the report's cache stays
                // empty and the next call for this report tries the server again.
                if (this.CubeSchema == null)
                    return cube;
                // The DataTableCollection indexer returns null for a name that is not present, so
                // a missing rowset leaves the matching report field null.
                report.CubeSchema = this.CubeSchema.Tables["Cubes"];
                report.DimensionsSchema = this.CubeSchema.Tables["Dimensions"];
                report.HierarchiesSchema = this.CubeSchema.Tables["Hierarchies"];
                report.LevelsSchema = this.CubeSchema.Tables["Levels"];
                report.MeasuresSchema = this.CubeSchema.Tables["Measures"];
                report.KPIsSchema = this.CubeSchema.Tables["KPIs"];
                report.SetsSchema = this.CubeSchema.Tables["Sets"];
                // The cached tables leave the loaded DataSet, so the next cube of the report can
                // add them to its own.
                this.CubeSchema.Tables.Clear();
                return cube;
            }
            // Cached path: the cube is rebuilt from the report's tables without contacting the
            // server.
            HPC stopw = new HPC();
            stopw.Start();

            try
            {
                // A fresh DataSet is built for each cube, so SetSchema always sees the seven
                // tables under their usual names.
                DataSet schema = new DataSet();
                // A DataTable can belong to only one DataSet at a time, so copies of the cached
                // tables are added and the cached ones stay free for the next cube.
                schema.Tables.Add(report.CubeSchema.Copy());
                schema.Tables.Add(report.DimensionsSchema.Copy());
                schema.Tables.Add(report.HierarchiesSchema.Copy());
                schema.Tables.Add(report.LevelsSchema.Copy());
                schema.Tables.Add(report.MeasuresSchema.Copy());
                schema.Tables.Add(report.KPIsSchema.Copy());
                schema.Tables.Add(report.SetsSchema.Copy());
                // The connection is still needed here for its server type and for the connection
                // string in error messages.
                IConnection conn = report.Connection;
                if (schema == null)
                    throw new Exception("Schema does not exist.\r\nExamine previous exceptions for more information.\r\nDatabase connection string: " + conn.ConnectionString);
                if (schema.Tables == null)
                    throw new Exception("Schema does not contain tables.\r\nExamine previous eceptions for more information.\r\nDatabase connection string: " + conn.ConnectionString);
                // Only the Cubes table is required at this point; SetSchema looks up the other
                // tables by name as it needs them.
                if (!schema.Tables.Contains("Cubes"))
                    throw new Exception("Database schema is unavailable.\r\nExamine previous eceptions for more information.\r\nDatabase connection string: " + conn.ConnectionString);
                // Analysis Services 2000 always goes to SetSchema, with "#,#0.00" for decimal and
                // "#" for integer measures. Other servers get null formats and are built only when
                // the Cubes table has rows, so an empty Cubes table returns the new, empty Cube
                // unchanged.
                if (conn.ConnectionData.ServerType == Meta.Document.ServerTypeEnum.MicrosoftAnalysisServices2000)
                    SetSchema(conn.ConnectionData.ServerType, schema, cube, "#,#0.00", "#");
                else if (schema.Tables["Cubes"].Rows.Count > 0)
                {
                    this.SetSchema(conn.ConnectionData.ServerType, schema, cube, null, null);
                }
                // The copies are discarded after use; the report's own cached tables are never
                // added to this DataSet, so they stay free for the next cube.
                schema.Tables.Clear();
                if (schema != null)
                {
                    schema.Dispose();
                }
                schema = null;
            }
            catch (Exception e)
            {
                // Any failure in the copy, checks or build lands here; if DispatchException
                // returns, the cube is still logged and returned as far as it was filled.
                RENDARA.DispatchException(e, true);
            }

            // The timer is stopped and logged on both the success and the failure path.
            stopw.Stop();
            Utility.Log("CF: Cube created in {0}.", stopw.Duration.ToString());

            return cube;
        }
        /// <summary>
        /// Always fetches the schema from the server through connection.GetSchemaDataSet and builds
        /// one cube from it. The DataSet is left in CubeSchema so CreateCube(Report) can cache its
        /// tables.
        /// </summary>
        public Cube CreateCube(Calrivex.Lib.Core.IConnection connection)
        {

            Cube cube = new Cube();

            HPC stopw = new HPC();
            stopw.Start();

            try
            {
                // The three checks below turn a null DataSet, null tables or a missing Cubes table
                // into exceptions that carry the connection string.
                DataSet schema = connection.GetSchemaDataSet();
                if (schema == null)
                    throw new Exception("Schema does not exist.\r\nExamine previous exceptions for more information.\r\nDatabase connection string: " + connection.ConnectionString);
                if (schema.Tables == null)
                    throw new Exception("Schema does not contain tables.\r\nExamine previous eceptions for more information.\r\nDatabase connection string: " + connection.ConnectionString);
                if (!schema.Tables.Contains("Cubes"))
                    throw new Exception("Database schema is unavailable.\r\nExamine previous eceptions for more information.\r\nDatabase connection string: " + connection.ConnectionString);
                // The same server-type rule as the cached path: Analysis Services 2000 gets
                // explicit numeric formats, and other servers are skipped when the Cubes table is
                // empty.
                if (connection.ConnectionData.ServerType == Meta.Document.ServerTypeEnum.MicrosoftAnalysisServices2000)
                    SetSchema(connection.ConnectionData.ServerType, schema, cube, "#,#0.00", "#");
                else if (schema.Tables["Cubes"].Rows.Count > 0)
                {
                    this.SetSchema(connection.ConnectionData.ServerType, schema, cube, null, null);
                }
                // Reached only if SetSchema did not throw, so CreateCube(Report) caches a schema
                // only when it produced a cube without error.
                this.CubeSchema = schema;
                if (schema != null)
                {
                    schema.Dispose();
                }
                schema = null;
            }
            catch (Exception e)
            {
                // On failure CubeSchema is not assigned here; CreateCube(Report) sees that as null
                // because it reset the field before the call.
                RENDARA.DispatchException(e, true);
            }

            stopw.Stop();
            Utility.Log("CF: Cube created in {0}.", stopw.Duration.ToString());


            return cube;
        }

        /// <summary>
        /// Fills an empty Cube from the schema DataSet. It reads the first Cubes row, walks every
        /// Levels row to build dimensions, hierarchies and levels, loads measures when the measures
        /// level is met, then appends KPI entries and named sets. Failures in each phase are
        /// rethrown wrapped in an exception naming that phase. The two format arguments replace the
        /// "standard" format for numeric measures.
        /// </summary>
        private void SetSchema(Meta.Document.ServerTypeEnum serverType, DataSet completeSchema, Cube cube, string defaultDecimalFormat, string defaultIntegerFormat)
        {
            // Hyperion is built by a separate routine that treats any level under [MEASURES]. as
            // the measures level.
            if (serverType == Calrivex.Meta.Document.ServerTypeEnum.Hyperion)
            {
                SetSchemaHyperion(serverType, completeSchema, cube, defaultDecimalFormat, defaultIntegerFormat);
                return;
            }
            Exception exception;
            // A null schema only gives the cube an empty dimension collection; no measures, KPIs
            // or sets are created.
            if (completeSchema == null)
            {
                try
                {
                    cube.Dimensions = new OlapCollection<Dimension>();
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in set default dimension collection on cube object.", exception);
                }
            }
            else
            {
                DataRow[] rows = null;
                DataRow hierarchyRow;
                DataRow dimensionRow;
                DataRow levelRow;
                Dimension dimension;
                Hierarchy hierarchy;
                Level level;
                Level measuresLevel = null;
                string uniqueName;
                string name;
                int dimensionOrdinal;
                int dimensionType;
                string hierarchyName;
                string hierarchyCaption;
                string hierarchyUniqueName;
                string displayFolder = null;
                string allMemberName = null;
                string defaultMemberName = null;
                int ordinal;
                Hierarchy.HierarchyOrigin userDefined = Hierarchy.HierarchyOrigin.UserDefined;
                string levelCaption;
                string levelUniqueName;
                string levelName;
                int levelOrdinal;
                int levelNumber;
                int levelCardinality;
                int levelType;
                Measure measure;
                KeyPerformanceIndicator patterned;
                // Every read below goes through set, the result of Poly.Clone, rather than through
                // completeSchema.
                DataSet set = Poly.Clone<DataSet>(completeSchema);
                if (!set.Tables.Contains("Cubes"))
                    throw new Exception("Database schema is unavailable. Examine previous eceptions for more information.");
                // Column presence is checked once for the whole table. When a flag is false, the
                // matching variable keeps its initial value (null, or UserDefined for the origin)
                // for every hierarchy.
                bool flagDisplayFolder = set.Tables["Hierarchies"].Columns.Contains("HIERARCHY_DISPLAY_FOLDER");
                bool flagHierarchyOrigin = set.Tables["Hierarchies"].Columns.Contains("HIERARCHY_ORIGIN");
                bool flagAllMemberName = set.Tables["Hierarchies"].Columns.Contains("ALL_MEMBER");
                bool flagDefaultMemberName = set.Tables["Hierarchies"].Columns.Contains("DEFAULT_MEMBER");
                try
                {
                    // Only the first Cubes row is used, so a schema listing several cubes yields
                    // the properties of the first one.
                    rows = new DataRow[] { set.Tables["Cubes"].Rows[0] };
                    // CATALOG_NAME is read without a column check, so a Cubes table lacking it
                    // fails here and is wrapped as a schema-row error.
                    cube.CatalogName = SqlBaza.Cast<string>(rows[0]["CATALOG_NAME"]);
                    if (set.Tables["Cubes"].Columns.Contains("SCHEMA_NAME"))
                    {
                        cube.SchemaName = SqlBaza.Cast<string>(rows[0]["SCHEMA_NAME"]);
                    }
                    if (set.Tables["Cubes"].Columns.Contains("CUBE_NAME"))
                        cube.Name = SqlBaza.Cast<string>(rows[0]["CUBE_NAME"]);
                    if (set.Tables["Cubes"].Columns.Contains("CUBE_TYPE"))
                        cube.CubeType = SqlBaza.Cast<string>(rows[0]["CUBE_TYPE"]);
                    if (set.Tables["Cubes"].Columns.Contains("CUBE_GUID"))
                        cube.CubeGuid = SqlBaza.Cast<Guid>(rows[0]["CUBE_GUID"]);
                    if (set.Tables["Cubes"].Columns.Contains("CREATED_ON"))
                        cube.CreatedOn = SqlBaza.Cast<string>(rows[0]["CREATED_ON"]);
                    if (set.Tables["Cubes"].Columns.Contains("SCHEMA_UPDATED_BY"))
                        cube.SchemaUpdatedBy = SqlBaza.Cast<string>(rows[0]["SCHEMA_UPDATED_BY"]);
                    if (set.Tables["Cubes"].Columns.Contains("DATA_UPDATED_BY"))
                        cube.DataUpdatedBy = SqlBaza.Cast<string>(rows[0]["DATA_UPDATED_BY"]);
                    if (set.Tables["Cubes"].Columns.Contains("DESCRIPTION"))
                        cube.Description = SqlBaza.Cast<string>(rows[0]["DESCRIPTION"]);
                    if (set.Tables["Cubes"].Columns.Contains("IS_DRILLTHROUGH_ENABLED"))
                        cube.IsDrillTroughEnabled = SqlBaza.Cast<string>(rows[0]["IS_DRILLTHROUGH_ENABLED"]);
                    if (set.Tables["Cubes"].Columns.Contains("IS_LINKABLE"))
                        cube.IsLinkable = SqlBaza.Cast<string>(rows[0]["IS_LINKABLE"]);
                    if (set.Tables["Cubes"].Columns.Contains("IS_WRITE_ENABLED"))
                        cube.IsWriteEnabled = SqlBaza.Cast<string>(rows[0]["IS_WRITE_ENABLED"]);
                    if (set.Tables["Cubes"].Columns.Contains("IS_SQL_ENABLED"))
                        cube.IsSqlEnabled = SqlBaza.Cast<string>(rows[0]["IS_SQL_ENABLED"]);
                    // Not applicable for all OLAP servers
                    if (set.Tables["Cubes"].Columns.Contains("CUBE_CAPTION"))
                        cube.Caption = SqlBaza.Cast<string>(rows[0]["CUBE_CAPTION"]);
                    else
                        cube.Caption = cube.Name;
                    // Without BASE_CUBE_NAME the cube counts as its own base, so BaseCubeName
                    // equals Name.
                    if (set.Tables["Cubes"].Columns.Contains("BASE_CUBE_NAME"))
                        cube.BaseCubeName = SqlBaza.Cast<string>(rows[0]["BASE_CUBE_NAME"]);
                    else
                        cube.BaseCubeName = cube.Name;
                    // CubeSource is set only when the column exists; otherwise it keeps whatever
                    // value the new Cube started with.
                    if (set.Tables["Cubes"].Columns.Contains("BASE_CUBE_NAME"))
                    {
                        cube.CubeSource = SqlBaza.Cast<string>(rows[0]["BASE_CUBE_NAME"]);
                    }
                    // A string-typed column holding a value is parsed with Convert.ToDateTime
                    // under the current culture. A DBNull value or a column of another type goes
                    // through SqlBaza.Cast<DateTime>.
                    if (set.Tables["Cubes"].Columns.Contains("LAST_SCHEMA_UPDATE"))
                        if (set.Tables["Cubes"].Columns["LAST_SCHEMA_UPDATE"].DataType == typeof(string) &&
                            rows[0]["LAST_SCHEMA_UPDATE"].GetType() != typeof(DBNull))
                        {
                            cube.LastSchemaUpdate = Convert.ToDateTime(rows[0]["LAST_SCHEMA_UPDATE"].ToString());
                        }
                        else
                        {
                            cube.LastSchemaUpdate = SqlBaza.Cast<DateTime>(rows[0]["LAST_SCHEMA_UPDATE"]);
                        }
                    if (set.Tables["Cubes"].Columns.Contains("LAST_DATA_UPDATE"))
                        if (set.Tables["Cubes"].Columns["LAST_DATA_UPDATE"].DataType == typeof(string) &&
                            rows[0]["LAST_DATA_UPDATE"].GetType() != typeof(DBNull))
                        {
                            cube.LastDataUpdate = Convert.ToDateTime(rows[0]["LAST_DATA_UPDATE"].ToString());
                        }
                        else
                        {
                            cube.LastDataUpdate = SqlBaza.Cast<DateTime>(rows[0]["LAST_DATA_UPDATE"]);
                        }
                }
                catch (Exception e)
                {
                    // Any failure while reading the cube row is wrapped, so callers see which
                    // phase broke.
                    exception = e;
                    throw new Exception("Error in get schema rows for cube.", exception);
                }
                try
                {
                    // The empty filter selects all level rows, and the sort keeps each hierarchy's
                    // levels together in rising level number, so a hierarchy's levels are added
                    // from the top down.
                    rows = set.Tables["Levels"].Select("", "DIMENSION_UNIQUE_NAME, HIERARCHY_UNIQUE_NAME, LEVEL_NUMBER");
                    // With no level rows the cube keeps only the properties read above, with no
                    // dimensions, measures, KPIs or sets.
                    if (rows.Length < 1)
                        return;
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in get schema rows.", exception);
                }
                try
                {
                    // Name and Caption are overwritten from the CUBE_NAME of the first level row,
                    // replacing any CUBE_CAPTION read above. The unique name gets brackets unless
                    // it already starts with one, so Sales becomes [Sales] and [Sales] stays as it
                    // is.
                    cube.Caption = cube.Name = (string)rows[0]["CUBE_NAME"];
                    if (cube.Name.StartsWith("["))
                        cube.UniqueName = cube.Name;
                    else
                        cube.UniqueName = string.Format("[{0}]", cube.Name);
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in set cube caption.", exception);
                }
                int rowIndex = -1;
                // One pass per level row. The dimension and hierarchy rows are looked up again for
                // every level, so a hierarchy with four levels is read four times.
                foreach (DataRow schemaRow in rows)
                {
                    rowIndex++;
                    string dimensionUniqueName = (string)schemaRow["DIMENSION_UNIQUE_NAME"];
                    // Doubling single quotes keeps the filter expression valid; a name Store's
                    // becomes 'Store''s'. Indexing [0] takes the first match and throws
                    // IndexOutOfRangeException when no dimension row matches, and that exception
                    // is not wrapped.
                    dimensionRow = set.Tables["Dimensions"].Select(string.Format("DIMENSION_UNIQUE_NAME = '{0}'", dimensionUniqueName.Replace("'", "''")))[0];
                    // Despite its name, uniqueName holds the dimension caption and is passed as
                    // the caption argument below.
                    uniqueName = (string)dimensionRow["DIMENSION_CAPTION"];
                    // A DBNull name falls back to the unique name, so the dimension still has a
                    // non-null name.
                    name = dimensionRow["DIMENSION_NAME"] == DBNull.Value ? dimensionUniqueName : (string)dimensionRow["DIMENSION_NAME"];
                    dimensionType = Convert.ToInt32(dimensionRow["DIMENSION_TYPE"]);
                    dimensionOrdinal = SqlBaza.Cast<int>(dimensionRow["DIMENSION_ORDINAL"]);
                    hierarchyUniqueName = (string)schemaRow["HIERARCHY_UNIQUE_NAME"];
                    // The hierarchy row is found the same way as the dimension row; a missing
                    // match throws the same way.
                    hierarchyRow = set.Tables["Hierarchies"].Select(string.Format("HIERARCHY_UNIQUE_NAME = '{0}'", hierarchyUniqueName.Replace("'", "''")))[0];
                    hierarchyName = hierarchyRow["HIERARCHY_NAME"] == DBNull.Value ? hierarchyUniqueName : (string)hierarchyRow["HIERARCHY_NAME"];
                    hierarchyCaption = (string)hierarchyRow["HIERARCHY_CAPTION"];
                    // This is reassigned on every row while the flag holds, so a null value does
                    // not carry over from the previous hierarchy.
                    if (flagDisplayFolder)
                        displayFolder = hierarchyRow["HIERARCHY_DISPLAY_FOLDER"] == DBNull.Value ? null : (string)hierarchyRow["HIERARCHY_DISPLAY_FOLDER"];
                    try
                    {
                        // A DBNull origin counts as UserDefined. A value Enum.Parse cannot read is
                        // caught and recorded, and the origin keeps the value from the previous
                        // row, or UserDefined on the first row.
                        if (flagHierarchyOrigin)
                            userDefined = hierarchyRow["HIERARCHY_ORIGIN"] == DBNull.Value ? Hierarchy.HierarchyOrigin.UserDefined :
                                (Hierarchy.HierarchyOrigin)Enum.Parse(typeof(Hierarchy.HierarchyOrigin), hierarchyRow["HIERARCHY_ORIGIN"].ToString());
                    }
                    catch (Exception e)
                    {
                        exception = e;
                    }
                    if (flagAllMemberName)
                        allMemberName = hierarchyRow["ALL_MEMBER"] == DBNull.Value ? null : (string)hierarchyRow["ALL_MEMBER"];
                    if (flagDefaultMemberName)
                        defaultMemberName = hierarchyRow["DEFAULT_MEMBER"] == DBNull.Value ? null : (string)hierarchyRow["DEFAULT_MEMBER"];
                    // The column check is repeated on every row; without the column the hierarchy
                    // ordinal is -1.
                    if (hierarchyRow.Table.Columns.Contains("HIERARCHY_ORDINAL"))
                        ordinal = SqlBaza.Cast<int>(hierarchyRow["HIERARCHY_ORDINAL"]);
                    else
                        ordinal = -1;
                    levelUniqueName = (string)schemaRow["LEVEL_UNIQUE_NAME"];
                    // levelRow is the first Levels row with this unique name, which may be a
                    // different row from schemaRow when unique names repeat.
                    levelRow = set.Tables["Levels"].Select(string.Format("LEVEL_UNIQUE_NAME = '{0}'", levelUniqueName.Replace("'", "''")))[0];
                    levelName = levelRow["LEVEL_NAME"] == DBNull.Value ? levelUniqueName : (string)levelRow["LEVEL_NAME"];
                    levelCaption = (string)levelRow["LEVEL_CAPTION"];
                    levelNumber = Convert.ToInt32(levelRow["LEVEL_NUMBER"]);
                    levelCardinality = Convert.ToInt32(levelRow["LEVEL_CARDINALITY"]);
                    levelType = Convert.ToInt32(levelRow["LEVEL_TYPE"]);
                    // The level's ordinal is its level number, so the top level gets the same
                    // value for both depth and ordinal.
                    levelOrdinal = levelNumber;
                    // The first row for a unique name creates the element and fixes its name and
                    // caption. Later rows reuse it but overwrite type and ordinal with their own
                    // values.
                    dimension = this.GetOrCreateBaseOlapElement(cube.Dimensions, dimensionUniqueName, name, uniqueName);
                    dimension.DimensionType = dimensionType;
                    dimension.Ordinal = dimensionOrdinal;
                    // Hierarchies are keyed inside their own dimension, so one hierarchy unique
                    // name under two dimensions gives two separate objects.
                    hierarchy = this.GetOrCreateBaseOlapElement(dimension.Hierarchies, hierarchyUniqueName, hierarchyName, hierarchyCaption);
                    hierarchy.DisplayFolder = displayFolder;
                    hierarchy.Origin = userDefined;
                    hierarchy.AllMember = allMemberName;
                    hierarchy.DefaultMember = defaultMemberName;
                    hierarchy.Parent = dimension;
                    hierarchy.Ordinal = ordinal;
                    // Both lists grow by one entry per level row, not per hierarchy, and null
                    // entries go in when the columns are absent or DBNull. A three-level hierarchy
                    // therefore adds its default member three times.
                    cube.HierarchyDefaultMembers.Add(defaultMemberName);
                    cube.HierarchyAllMembers.Add(allMemberName);
                    level = this.GetOrCreateBaseOlapElement(hierarchy.Levels, levelUniqueName, levelName, levelCaption);
                    level.LevelDepth = levelNumber;
                    level.Cardinality = levelCardinality;
                    level.Type = levelType;
                    level.Parent = hierarchy;
                    level.Ordinal = levelOrdinal;
                    // ToUpper makes the match case-insensitive. The whole Measures table is loaded
                    // each time a row with this unique name is met.
                    if (levelUniqueName.ToUpper() == "[MEASURES].[MEASURESLEVEL]")
                    {
                        measuresLevel = level;
                        try
                        {
                            // All rows of the Measures table are used without filtering by cube or
                            // level.
                            foreach (DataRow measureRow in set.Tables["Measures"].Rows)
                            {
                                measure = new Measure();
                                measure.Parent = level;
                                measure.Database = SqlBaza.Cast<string>(measureRow["CATALOG_NAME"]);
                                measure.Cube = SqlBaza.Cast<string>(measureRow["CUBE_NAME"]);
                                measure.Name = SqlBaza.Cast<string>(measureRow["MEASURE_NAME"]);
                                measure.UniqueName = SqlBaza.Cast<string>(measureRow["MEASURE_UNIQUE_NAME"]);
                                measure.Caption = SqlBaza.Cast<string>(measureRow["MEASURE_CAPTION"]);
                                // MEASURE_AGGREGATOR, DATA_TYPE, DESCRIPTION and
                                // MEASURE_IS_VISIBLE are read without column checks, so a missing
                                // column throws and leaves this loop.
                                measure.Aggregator = SqlBaza.Cast<int>(measureRow["MEASURE_AGGREGATOR"]);
                                measure.OlapDataType = (OlapDataTypeEnum)Convert.ToInt32(measureRow["DATA_TYPE"]);
                                // The ordinal is the count before this measure is added: the first
                                // measure gets 0, the second 1, and so on in table order.
                                measure.Ordinal = cube.Measures.Count;
                                if (set.Tables["Measures"].Columns.Contains("NUMERIC_PRECISION"))
                                    measure.NumericPrecision = SqlBaza.Cast<int>(measureRow["NUMERIC_PRECISION"]);
                                if (set.Tables["Measures"].Columns.Contains("NUMERIC_SCALE"))
                                    measure.NumericScale = SqlBaza.Cast<int>(measureRow["NUMERIC_SCALE"]);
                                measure.Description = SqlBaza.Cast<string>(measureRow["DESCRIPTION"]);
                                if (set.Tables["Measures"].Columns.Contains("EXPRESSION"))
                                    measure.Expression = SqlBaza.Cast<string>(measureRow["EXPRESSION"]);
                                measure.IsVisible = SqlBaza.Cast<bool>(measureRow["MEASURE_IS_VISIBLE"]);
                                if (set.Tables["Measures"].Columns.Contains("MEASURE_NAME_SQL_COLUMN_NAME"))
                                    measure.SqlColName = SqlBaza.Cast<string>(measureRow["MEASURE_NAME_SQL_COLUMN_NAME"]);
                                if (set.Tables["Measures"].Columns.Contains("MEASURE_UNQUALIFIED_CAPTION"))
                                    measure.UnqualifiedCaption = SqlBaza.Cast<string>(measureRow["MEASURE_UNQUALIFIED_CAPTION"]);
                                // Unlike the Hyperion routine, the group name here comes only from
                                // the MEASUREGROUP_NAME column.
                                if (set.Tables["Measures"].Columns.Contains("MEASUREGROUP_NAME"))
                                    measure.GroupName = SqlBaza.Cast<string>(measureRow["MEASUREGROUP_NAME"]);
                                if (set.Tables["Measures"].Columns.Contains("MEASURE_DISPLAY_FOLDER"))
                                    measure.DisplayFolder = SqlBaza.Cast<string>(measureRow["MEASURE_DISPLAY_FOLDER"]);
                                // With the column present, the server's format name is translated
                                // to a .NET format string. Without it, numeric measures take the
                                // default passed in and non-numeric ones keep their initial
                                // format.
                                if (set.Tables["Measures"].Columns.Contains("DEFAULT_FORMAT_STRING"))
                                {
                                    measure.DefaultFormat = SqlBaza.Cast<string>(measureRow["DEFAULT_FORMAT_STRING"]);
                                    if (!string.IsNullOrEmpty(measure.DefaultFormat))
                                    {
                                        // The comparison is case-insensitive. For example,
                                        // Currency becomes "c" and Short Date becomes "d", while
                                        // any other string, such as a custom pattern, is kept as
                                        // given.
                                        switch (measure.DefaultFormat.ToLower())
                                        {
                                            case "standard":
                                                // For Analysis Services 2000 a numeric decimal
                                                // measure gets "#,#0.00" and a numeric integer gets
                                                // "#". For other servers both arguments are null, so
                                                // numeric "standard" measures end up with a null
                                                // format. A non-numeric measure takes the default
                                                // for its data type.
                                                if (measure.IsNumeric)
                                                    measure.DefaultFormat = measure.IsDecimal ?
                                                        defaultDecimalFormat :
                                                        defaultIntegerFormat;
                                                else
                                                    measure.DefaultFormat =
                                                        Measure.GetDefaultFormatStringForType(measure.DataType);
                                                break;
                                            case "currency":
                                                measure.DefaultFormat = "c";
                                                break;
                                            case "percent":
                                                measure.DefaultFormat = "p";
                                                break;
                                            case "short date":
                                                measure.DefaultFormat = "d";
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Same numeric rule as "standard" above; a non-numeric measure
                                    // is left untouched.
                                    if (measure.IsNumeric)
                                        measure.DefaultFormat = measure.IsDecimal ? defaultDecimalFormat : defaultIntegerFormat;
                                }

                                // Measures are keyed by their unique name.
                                cube.Measures.Add(measure.UniqueName, measure);
                                // defaultMemberName was set from this row's hierarchy, which is
                                // the measures hierarchy, so the measure the server names as
                                // default becomes the cube's default measure.
                                if (measure.UniqueName == defaultMemberName)
                                    cube.DefaultMeasure = measure;
                            }
                        }
                        catch (Exception e)
                        {
                            // The original exception is rethrown without a phase message, unlike
                            // the other blocks in this method.
                            exception = e;
                            throw exception;
                        }
                    }
                }
                // When no measure matched the measures hierarchy's default member, the first entry
                // is used. This runs before any KPI entries are added.
                if (cube.DefaultMeasure == null && cube.Measures != null && cube.Measures.Count > 0)
                    cube.DefaultMeasure = cube.Measures[0];
                try
                {
                    // Each KPI adds a Definition entry plus one extra entry per non-empty part. A
                    // KPI with Value and Goal set therefore adds three entries to Measures.
                    foreach (DataRow kpiRow in set.Tables["KPIs"].Rows)
                    {
                        // measuresLevel stays null when no level row matched the measures level,
                        // and it is passed on as null in that case.
                        KeyPerformanceIndicator indicator =
                            OlapElementFactory.Create_KeyPerformanceIndicator(measuresLevel, kpiRow);
                        indicator.Type = IndicatorTypeEnum.Definition;
                        string indicatorUniqueName = indicator.UniqueName;
                        cube.Measures.Add(indicator);
                        if (!string.IsNullOrEmpty(indicator.Value))
                        {
                            // Each part entry is a Poly.Clone of the definition with its type
                            // switched. Its unique name is the part's expression, and its caption
                            // is extracted from that unique name.
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureValue;
                            patterned.UniqueName = patterned.Value;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                        if (!string.IsNullOrEmpty(indicator.Goal))
                        {
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureGoal;
                            patterned.UniqueName = indicator.Goal;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                        if (!string.IsNullOrEmpty(indicator.Status))
                        {
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureStatus;
                            patterned.UniqueName = indicator.Status;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                        if (!string.IsNullOrEmpty(indicator.Trend))
                        {
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureTrend;
                            patterned.UniqueName = indicator.Trend;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                        if (!string.IsNullOrEmpty(indicator.Weight))
                        {
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureWeight;
                            patterned.UniqueName = indicator.Weight;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in create KPIs.", exception);
                }
                try
                {
                    // Each Sets row becomes one named set through OlapElementFactory, added in
                    // table order.
                    foreach (DataRow setRow in set.Tables["Sets"].Rows)
                    {
                        Set namedSet = OlapElementFactory.Create_Set(cube, setRow);
                        cube.Sets.Add(namedSet);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in create sets.", exception);
                }
            }
        }
        /// <summary>
        /// Hyperion variant of SetSchema. Any level whose unique name starts with [MEASURES].
        /// counts as a measures level. Measure rows are loaded only once, at the first such level.
        /// A measure's group name comes from that level's caption. An unreadable hierarchy origin
        /// is not caught.
        /// </summary>
        private void SetSchemaHyperion(Meta.Document.ServerTypeEnum serverType, DataSet completeSchema, Cube cube, string defaultDecimalFormat, string defaultIntegerFormat)
        {
            Exception exception;
            if (completeSchema == null)
            {
                try
                {
                    // As in SetSchema, a null schema only gives the cube an empty dimension
                    // collection.
                    cube.Dimensions = new OlapCollection<Dimension>();
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in set default dimension collection on cube object.", exception);
                }
            }
            else
            {
                DataRow[] rows = null;
                DataRow hierarchyRow;
                DataRow dimensionRow;
                DataRow levelRow;
                Dimension dimension;
                Hierarchy hierarchy;
                Level level;
                Level measuresLevel = null;
                string uniqueName;
                string name;
                int dimensionOrdinal;
                int dimensionType;
                string hierarchyName;
                string hierarchyCaption;
                string hierarchyUniqueName;
                string displayFolder = null;
                string allMemberName = null;
                string defaultMemberName = null;
                int ordinal;
                Hierarchy.HierarchyOrigin userDefined = Hierarchy.HierarchyOrigin.UserDefined;
                string levelCaption;
                string levelUniqueName;
                string levelName;
                int levelOrdinal;
                int levelNumber;
                int levelCardinality;
                int levelType;
                Measure measure;
                KeyPerformanceIndicator patterned;
                // Every read below goes through set, the result of Poly.Clone, rather than through
                // completeSchema.
                DataSet set = Poly.Clone<DataSet>(completeSchema);
                if (!set.Tables.Contains("Cubes"))
                    throw new Exception("Database schema is unavailable. Examine previous eceptions for more information.");
                // Checked once for the whole Hierarchies table, as in SetSchema.
                bool flagDisplayFolder = set.Tables["Hierarchies"].Columns.Contains("HIERARCHY_DISPLAY_FOLDER");
                bool flagHierarchyOrigin = set.Tables["Hierarchies"].Columns.Contains("HIERARCHY_ORIGIN");
                bool flagAllMemberName = set.Tables["Hierarchies"].Columns.Contains("ALL_MEMBER");
                bool flagDefaultMemberName = set.Tables["Hierarchies"].Columns.Contains("DEFAULT_MEMBER");
                try
                {
                    // As in SetSchema, only the first Cubes row is used, and CATALOG_NAME must be
                    // present.
                    rows = new DataRow[] { set.Tables["Cubes"].Rows[0] };
                    cube.CatalogName = SqlBaza.Cast<string>(rows[0]["CATALOG_NAME"]);
                    if (set.Tables["Cubes"].Columns.Contains("SCHEMA_NAME"))
                        cube.SchemaName = SqlBaza.Cast<string>(rows[0]["SCHEMA_NAME"]);
                    if (set.Tables["Cubes"].Columns.Contains("CUBE_NAME"))
                        cube.Name = SqlBaza.Cast<string>(rows[0]["CUBE_NAME"]);
                    if (set.Tables["Cubes"].Columns.Contains("CUBE_TYPE"))
                        cube.CubeType = SqlBaza.Cast<string>(rows[0]["CUBE_TYPE"]);
                    if (set.Tables["Cubes"].Columns.Contains("CUBE_GUID"))
                        cube.CubeGuid = SqlBaza.Cast<Guid>(rows[0]["CUBE_GUID"]);
                    if (set.Tables["Cubes"].Columns.Contains("CREATED_ON"))
                        cube.CreatedOn = SqlBaza.Cast<string>(rows[0]["CREATED_ON"]);
                    if (set.Tables["Cubes"].Columns.Contains("SCHEMA_UPDATED_BY"))
                        cube.SchemaUpdatedBy = SqlBaza.Cast<string>(rows[0]["SCHEMA_UPDATED_BY"]);
                    if (set.Tables["Cubes"].Columns.Contains("DATA_UPDATED_BY"))
                        cube.DataUpdatedBy = SqlBaza.Cast<string>(rows[0]["DATA_UPDATED_BY"]);
                    if (set.Tables["Cubes"].Columns.Contains("DESCRIPTION"))
                        cube.Description = SqlBaza.Cast<string>(rows[0]["DESCRIPTION"]);
                    if (set.Tables["Cubes"].Columns.Contains("IS_DRILLTHROUGH_ENABLED"))
                        cube.IsDrillTroughEnabled = SqlBaza.Cast<string>(rows[0]["IS_DRILLTHROUGH_ENABLED"]);
                    if (set.Tables["Cubes"].Columns.Contains("IS_LINKABLE"))
                        cube.IsLinkable = SqlBaza.Cast<string>(rows[0]["IS_LINKABLE"]);
                    if (set.Tables["Cubes"].Columns.Contains("IS_WRITE_ENABLED"))
                        cube.IsWriteEnabled = SqlBaza.Cast<string>(rows[0]["IS_WRITE_ENABLED"]);
                    if (set.Tables["Cubes"].Columns.Contains("IS_SQL_ENABLED"))
                        cube.IsSqlEnabled = SqlBaza.Cast<string>(rows[0]["IS_SQL_ENABLED"]);
                    if (set.Tables["Cubes"].Columns.Contains("CUBE_CAPTION"))
                        cube.Caption = SqlBaza.Cast<string>(rows[0]["CUBE_CAPTION"]);
                    else
                        cube.Caption = cube.Name;
                    // Without BASE_CUBE_NAME the cube is treated as its own base.
                    if (set.Tables["Cubes"].Columns.Contains("BASE_CUBE_NAME"))
                        cube.BaseCubeName = SqlBaza.Cast<string>(rows[0]["BASE_CUBE_NAME"]);
                    else
                        cube.BaseCubeName = cube.Name;
                    if (set.Tables["Cubes"].Columns.Contains("BASE_CUBE_NAME"))
                        cube.CubeSource = SqlBaza.Cast<string>(rows[0]["BASE_CUBE_NAME"]);
                    // As in SetSchema, a string-typed column holding DBNull goes through
                    // SqlBaza.Cast.
                    if (set.Tables["Cubes"].Columns.Contains("LAST_SCHEMA_UPDATE"))
                        if (set.Tables["Cubes"].Columns["LAST_SCHEMA_UPDATE"].DataType == typeof(string) &&
                            rows[0]["LAST_SCHEMA_UPDATE"].GetType() != typeof(DBNull))
                        {
                            cube.LastSchemaUpdate = Convert.ToDateTime(rows[0]["LAST_SCHEMA_UPDATE"].ToString());
                        }
                        else
                        {
                            cube.LastSchemaUpdate = SqlBaza.Cast<DateTime>(rows[0]["LAST_SCHEMA_UPDATE"]);
                        }
                    if (set.Tables["Cubes"].Columns.Contains("LAST_DATA_UPDATE"))
                        if (set.Tables["Cubes"].Columns["LAST_DATA_UPDATE"].DataType == typeof(string) &&
                            rows[0]["LAST_DATA_UPDATE"].GetType() != typeof(DBNull))
                        {
                            cube.LastDataUpdate = Convert.ToDateTime(rows[0]["LAST_DATA_UPDATE"].ToString());
                        }
                        else
                        {
                            cube.LastDataUpdate = SqlBaza.Cast<DateTime>(rows[0]["LAST_DATA_UPDATE"]);
                        }
                }
                catch (Exception e)
                {
                    // Any failure while reading the cube row is wrapped with the phase name.
                    exception = e; throw new Exception("Error in get schema rows for cube.", exception);
                }
                try
                {
                    // All level rows, sorted so each hierarchy's levels are contiguous and in
                    // rising level number.
                    rows = set.Tables["Levels"].Select("", "DIMENSION_UNIQUE_NAME, HIERARCHY_UNIQUE_NAME, LEVEL_NUMBER");
                    if (rows.Length < 1) return;
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in get schema rows.", exception);
                }
                try
                {
                    // Replaces name and caption with the first level row's CUBE_NAME and brackets
                    // the unique name when needed, as in SetSchema.
                    cube.Caption = cube.Name = (string)rows[0]["CUBE_NAME"];
                    if (cube.Name.StartsWith("["))
                        cube.UniqueName = cube.Name;
                    else
                        cube.UniqueName = string.Format("[{0}]", cube.Name);
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in set cube caption.", exception);
                }
                // Ensures the Measures table is turned into Measure objects once, at the first
                // matching level, even though many levels can match below.
                bool setMeasuresLevel = true;
                foreach (DataRow schemaRow in rows)
                {
                    string dimensionUniqueName = (string)schemaRow["DIMENSION_UNIQUE_NAME"];
                    // Quotes are doubled for the filter expression, and [0] throws when no
                    // dimension row matches.
                    dimensionRow = set.Tables["Dimensions"].Select(string.Format("DIMENSION_UNIQUE_NAME = '{0}'", dimensionUniqueName.Replace("'", "''")))[0];
                    uniqueName = (string)dimensionRow["DIMENSION_CAPTION"];
                    name = dimensionRow["DIMENSION_NAME"] == DBNull.Value ? dimensionUniqueName : (string)dimensionRow["DIMENSION_NAME"];
                    dimensionType = Convert.ToInt32(dimensionRow["DIMENSION_TYPE"]);
                    dimensionOrdinal = SqlBaza.Cast<int>(dimensionRow["DIMENSION_ORDINAL"]);
                    hierarchyUniqueName = (string)schemaRow["HIERARCHY_UNIQUE_NAME"];
                    hierarchyRow = set.Tables["Hierarchies"].Select(string.Format("HIERARCHY_UNIQUE_NAME = '{0}'", hierarchyUniqueName.Replace("'", "''")))[0];
                    hierarchyName = hierarchyRow["HIERARCHY_NAME"] == DBNull.Value ? hierarchyUniqueName : (string)hierarchyRow["HIERARCHY_NAME"];
                    hierarchyCaption = (string)hierarchyRow["HIERARCHY_CAPTION"];
                    if (flagDisplayFolder)
                        displayFolder = hierarchyRow["HIERARCHY_DISPLAY_FOLDER"] == DBNull.Value ? null : (string)hierarchyRow["HIERARCHY_DISPLAY_FOLDER"];
                    // There is no try here, so an origin string Enum.Parse cannot read throws out
                    // of the whole method unwrapped. A DBNull origin counts as UserDefined.
                    if (flagHierarchyOrigin)
                        userDefined =
                            hierarchyRow["HIERARCHY_ORIGIN"] == DBNull.Value ? Hierarchy.HierarchyOrigin.UserDefined :
                            (Hierarchy.HierarchyOrigin)Enum.Parse(typeof(Hierarchy.HierarchyOrigin), hierarchyRow["HIERARCHY_ORIGIN"].ToString());
                    if (flagAllMemberName)
                        allMemberName =
                            hierarchyRow["ALL_MEMBER"] == DBNull.Value ? null : (string)hierarchyRow["ALL_MEMBER"];
                    if (flagDefaultMemberName)
                        defaultMemberName =
                            hierarchyRow["DEFAULT_MEMBER"] == DBNull.Value ? null : (string)hierarchyRow["DEFAULT_MEMBER"];
                    // Without a HIERARCHY_ORDINAL column the ordinal is -1.
                    if (hierarchyRow.Table.Columns.Contains("HIERARCHY_ORDINAL"))
                        ordinal = SqlBaza.Cast<int>(hierarchyRow["HIERARCHY_ORDINAL"]);
                    else
                        ordinal = -1;
                    levelUniqueName = (string)schemaRow["LEVEL_UNIQUE_NAME"];
                    // The level details come from the first Levels row with this unique name.
                    levelRow = set.Tables["Levels"].Select(string.Format("LEVEL_UNIQUE_NAME = '{0}'", levelUniqueName.Replace("'", "''")))[0];
                    levelName = levelRow["LEVEL_NAME"] == DBNull.Value ? levelUniqueName : (string)levelRow["LEVEL_NAME"];
                    levelCaption = (string)levelRow["LEVEL_CAPTION"];
                    levelNumber = Convert.ToInt32(levelRow["LEVEL_NUMBER"]);
                    levelCardinality = Convert.ToInt32(levelRow["LEVEL_CARDINALITY"]);
                    levelType = Convert.ToInt32(levelRow["LEVEL_TYPE"]);
                    levelOrdinal = levelNumber;

                    // Reuses the element already created for this unique name; name and caption
                    // stay as set by the first row.
                    dimension = this.GetOrCreateBaseOlapElement(cube.Dimensions, dimensionUniqueName, name, uniqueName);
                    dimension.DimensionType = dimensionType;
                    dimension.Ordinal = dimensionOrdinal;

                    hierarchy = this.GetOrCreateBaseOlapElement(dimension.Hierarchies, hierarchyUniqueName, hierarchyName, hierarchyCaption);
                    hierarchy.DisplayFolder = displayFolder;
                    hierarchy.Origin = userDefined;
                    hierarchy.AllMember = allMemberName;
                    hierarchy.DefaultMember = defaultMemberName;
                    hierarchy.Parent = dimension;
                    hierarchy.Ordinal = ordinal;
                    // One entry per level row, as in SetSchema, so multi-level hierarchies repeat
                    // their members.
                    cube.HierarchyDefaultMembers.Add(defaultMemberName);
                    cube.HierarchyAllMembers.Add(allMemberName);

                    level = this.GetOrCreateBaseOlapElement(hierarchy.Levels, levelUniqueName, levelName, levelCaption);
                    level.LevelDepth = levelNumber;
                    level.Cardinality = levelCardinality;
                    level.Type = levelType;
                    level.Parent = hierarchy;
                    level.Ordinal = levelOrdinal;
                    // The only call passes Hyperion as serverType, so any level named
                    // [MEASURES].something matches here, not just [MEASURES].[MEASURESLEVEL].
                    if (
                        levelUniqueName.ToUpper() == "[MEASURES].[MEASURESLEVEL]"
                        ||
                        (
                            serverType == Meta.Document.ServerTypeEnum.Hyperion &&
                            levelUniqueName.ToUpper().StartsWith("[MEASURES].")
                        )
                    )
                    {
                        // Updated on every match, so KPIs below get the last matching level, while
                        // the measures keep the first matching level as their Parent.
                        measuresLevel = level;
                        try
                        {
                            // The flag is cleared before loading, so later matching levels skip
                            // the load even if this one throws.
                            if (setMeasuresLevel)
                            {
                                setMeasuresLevel = false;
                                foreach (DataRow measureRow in set.Tables["Measures"].Rows)
                                {
                                    measure = new Measure();
                                    measure.Parent = level;
                                    measure.Database = SqlBaza.Cast<string>(measureRow["CATALOG_NAME"]);
                                    measure.Cube = SqlBaza.Cast<string>(measureRow["CUBE_NAME"]);
                                    measure.Name = SqlBaza.Cast<string>(measureRow["MEASURE_NAME"]);
                                    measure.UniqueName = SqlBaza.Cast<string>(measureRow["MEASURE_UNIQUE_NAME"]);
                                    measure.Caption = SqlBaza.Cast<string>(measureRow["MEASURE_CAPTION"]);
                                    measure.Aggregator = SqlBaza.Cast<int>(measureRow["MEASURE_AGGREGATOR"]);
                                    measure.OlapDataType = (OlapDataTypeEnum)Convert.ToInt32(measureRow["DATA_TYPE"]);
                                    // Ordinal is the count before adding: 0 for the first measure,
                                    // 1 for the next.
                                    measure.Ordinal = cube.Measures.Count;
                                    if (set.Tables["Measures"].Columns.Contains("NUMERIC_PRECISION"))
                                        measure.NumericPrecision = SqlBaza.Cast<int>(measureRow["NUMERIC_PRECISION"]);
                                    if (set.Tables["Measures"].Columns.Contains("NUMERIC_SCALE"))
                                        measure.NumericScale = SqlBaza.Cast<int>(measureRow["NUMERIC_SCALE"]);
                                    measure.Description = SqlBaza.Cast<string>(measureRow["DESCRIPTION"]);
                                    if (set.Tables["Measures"].Columns.Contains("EXPRESSION"))
                                        measure.Expression = SqlBaza.Cast<string>(measureRow["EXPRESSION"]);
                                    measure.IsVisible = SqlBaza.Cast<bool>(measureRow["MEASURE_IS_VISIBLE"]);
                                    if (set.Tables["Measures"].Columns.Contains("MEASURE_NAME_SQL_COLUMN_NAME"))
                                        measure.SqlColName = SqlBaza.Cast<string>(measureRow["MEASURE_NAME_SQL_COLUMN_NAME"]);
                                    if (set.Tables["Measures"].Columns.Contains("MEASURE_UNQUALIFIED_CAPTION"))
                                        measure.UnqualifiedCaption = SqlBaza.Cast<string>(measureRow["MEASURE_UNQUALIFIED_CAPTION"]);
                                    // The group name is the first matching level's caption with a
                                    // leading [MEASURES]. removed. The check is case-insensitive,
                                    // and 11 is the length of that prefix. For example,
                                    // [Measures].Profit gives Profit, and a caption without the
                                    // prefix is used whole.
                                    if (measuresLevel.Caption.ToUpper().StartsWith("[MEASURES]."))
                                    {
                                        measure.GroupName = measuresLevel.Caption.Substring(11, measuresLevel.Caption.Length - 11);
                                    }
                                    else
                                    {
                                        measure.GroupName = measuresLevel.Caption;
                                    }
                                    if (set.Tables["Measures"].Columns.Contains("MEASURE_DISPLAY_FOLDER"))
                                        measure.DisplayFolder = SqlBaza.Cast<string>(measureRow["MEASURE_DISPLAY_FOLDER"]);
                                    // Same format translation as SetSchema: "standard",
                                    // "currency", "percent" and "short date" are mapped, and
                                    // anything else is kept.
                                    if (set.Tables["Measures"].Columns.Contains("DEFAULT_FORMAT_STRING"))
                                    {
                                        measure.DefaultFormat = SqlBaza.Cast<string>(measureRow["DEFAULT_FORMAT_STRING"]);
                                        if (!string.IsNullOrEmpty(measure.DefaultFormat))
                                        {
                                            switch (measure.DefaultFormat.ToLower())
                                            {
                                                case "standard":
                                                    // Numeric "standard" measures take the passed-in
                                                    // default, which is null for Hyperion since only
                                                    // Analysis Services 2000 gets explicit formats.
                                                    if (measure.IsNumeric)
                                                        measure.DefaultFormat = measure.IsDecimal ?
                                                            defaultDecimalFormat :
                                                            defaultIntegerFormat;
                                                    else
                                                        measure.DefaultFormat =
                                                            Measure.GetDefaultFormatStringForType(measure.DataType);
                                                    break;
                                                case "currency":
                                                    measure.DefaultFormat = "c";
                                                    break;
                                                case "percent":
                                                    measure.DefaultFormat = "p";
                                                    break;
                                                case "short date":
                                                    measure.DefaultFormat = "d";
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a format column, only numeric measures get a
                                        // default; others keep their initial format.
                                        if (measure.IsNumeric)
                                            measure.DefaultFormat = measure.IsDecimal ? defaultDecimalFormat : defaultIntegerFormat;
                                    }
                                    cube.Measures.Add(measure.UniqueName, measure);
                                    // defaultMemberName here is the default member of the first
                                    // matching measures hierarchy, read on the row that triggered
                                    // the load.
                                    if (measure.UniqueName == defaultMemberName)
                                        cube.DefaultMeasure = measure;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            // Rethrown without a phase message.
                            throw exception;
                        }
                    }
                }
                // When no measure matched the default member, the first entry in Measures becomes
                // the default. KPI entries are not added yet at this point.
                if (cube.DefaultMeasure == null && cube.Measures != null && cube.Measures.Count > 0)
                    cube.DefaultMeasure = cube.Measures[0];
                try
                {
                    // Same KPI expansion as SetSchema: one Definition entry plus one entry for
                    // each non-empty Value, Goal, Status, Trend and Weight.
                    foreach (DataRow kpiRow in set.Tables["KPIs"].Rows)
                    {
                        // Receives the last matching measures level, or null when no level
                        // matched.
                        KeyPerformanceIndicator indicator =
                            OlapElementFactory.Create_KeyPerformanceIndicator(measuresLevel, kpiRow);
                        indicator.Type = IndicatorTypeEnum.Definition;
                        string indicatorUniqueName = indicator.UniqueName;
                        cube.Measures.Add(indicator);
                        if (!string.IsNullOrEmpty(indicator.Value))
                        {
                            // Each part entry is a Poly.Clone of the definition, with the part's
                            // expression as its unique name and a caption extracted from it.
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureValue;
                            patterned.UniqueName = patterned.Value;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                        if (!string.IsNullOrEmpty(indicator.Goal))
                        {
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureGoal;
                            patterned.UniqueName = indicator.Goal;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                        if (!string.IsNullOrEmpty(indicator.Status))
                        {
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureStatus;
                            patterned.UniqueName = indicator.Status;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                        if (!string.IsNullOrEmpty(indicator.Trend))
                        {
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureTrend;
                            patterned.UniqueName = indicator.Trend;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                        if (!string.IsNullOrEmpty(indicator.Weight))
                        {
                            patterned = Poly.Clone<KeyPerformanceIndicator>(indicator);
                            patterned.Type = IndicatorTypeEnum.MeasureWeight;
                            patterned.UniqueName = indicator.Weight;
                            patterned.Caption = Member.ExtractCaption(patterned.UniqueName);
                            cube.Measures.Add(patterned);
                        }
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in create KPIs.", exception);
                }
                try
                {
                    // Named sets are created from each Sets row in order and appended to the cube.
                    foreach (DataRow setRow in set.Tables["Sets"].Rows)
                    {
                        Set namedSet = OlapElementFactory.Create_Set(cube, setRow);
                        cube.Sets.Add(namedSet);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                    throw new Exception("Error in create sets.", exception);
                }
            }
        }
        /// <summary>
        /// Returns the element stored under uniqueName in l, creating and adding it first when
        /// absent. Creation uses Activator.CreateInstance, so T needs a public parameterless
        /// constructor. Name and caption are set only on creation; a later call with different
        /// values returns the existing element unchanged.
        /// </summary>
        private T GetOrCreateBaseOlapElement<T>(IOlapCollection<T> l, string uniqueName, string name, string caption) where T : IOlapElement
        {
            T local = default(T);
            // For example, three level rows of one dimension create the Dimension on the first
            // row, and the next two rows get that same object back.
            if (!l.ContainsKey(uniqueName))
            {
                local = (T)Activator.CreateInstance(typeof(T));
                local.Caption = caption;
                local.Name = name;
                local.UniqueName = uniqueName;
                l.Add(uniqueName, local);
            }
            else
            {
                local = (T)l[uniqueName];
            }
            return local;
        }
    }
}
