// Stand-in for ADOMD.NET: the schema rowset GUIDs (the OLE DB for OLAP values), their XMLA
// request types and the order of their restrictions.
using System;
using System.Collections.Generic;

namespace Microsoft.AnalysisServices.AdomdClient
{
    public static class AdomdSchemaGuid
    {
        public static readonly Guid Catalogs = new Guid("c8b52211-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Cubes = new Guid("c8b522d8-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Dimensions = new Guid("c8b522d9-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Hierarchies = new Guid("c8b522da-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Levels = new Guid("c8b522db-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Measures = new Guid("c8b522dc-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid MemberProperties = new Guid("c8b522dd-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Members = new Guid("c8b522de-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Sets = new Guid("a07ccd0b-8148-11d0-87bb-00c04fc33942");
        public static readonly Guid Kpis = new Guid("2ae44109-ed3d-4842-b16f-b694d1cb0e3f");

        /// <summary>Request type and positional restriction names of each rowset.</summary>
        internal static readonly Dictionary<Guid, string[]> Rowsets = new Dictionary<Guid, string[]>
        {
            { Catalogs, new[] { "DBSCHEMA_CATALOGS", "CATALOG_NAME" } },
            { Cubes, new[] { "MDSCHEMA_CUBES", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "BASE_CUBE_NAME" } },
            { Dimensions, new[] { "MDSCHEMA_DIMENSIONS", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "DIMENSION_NAME", "DIMENSION_UNIQUE_NAME" } },
            { Hierarchies, new[] { "MDSCHEMA_HIERARCHIES", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "DIMENSION_UNIQUE_NAME", "HIERARCHY_NAME", "HIERARCHY_UNIQUE_NAME", "HIERARCHY_ORIGIN" } },
            { Levels, new[] { "MDSCHEMA_LEVELS", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "DIMENSION_UNIQUE_NAME", "HIERARCHY_UNIQUE_NAME", "LEVEL_NAME", "LEVEL_UNIQUE_NAME" } },
            { Measures, new[] { "MDSCHEMA_MEASURES", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "MEASURE_NAME", "MEASURE_UNIQUE_NAME" } },
            { MemberProperties, new[] { "MDSCHEMA_PROPERTIES", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "DIMENSION_UNIQUE_NAME", "HIERARCHY_UNIQUE_NAME", "LEVEL_UNIQUE_NAME", "MEMBER_UNIQUE_NAME", "PROPERTY_TYPE", "PROPERTY_NAME" } },
            { Members, new[] { "MDSCHEMA_MEMBERS", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "DIMENSION_UNIQUE_NAME", "HIERARCHY_UNIQUE_NAME", "LEVEL_UNIQUE_NAME", "LEVEL_NUMBER", "MEMBER_NAME", "MEMBER_UNIQUE_NAME", "MEMBER_CAPTION", "MEMBER_TYPE", "TREE_OP" } },
            { Sets, new[] { "MDSCHEMA_SETS", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "SET_NAME", "SCOPE" } },
            { Kpis, new[] { "MDSCHEMA_KPIS", "CATALOG_NAME", "SCHEMA_NAME", "CUBE_NAME", "MEASUREGROUP_NAME", "KPI_NAME" } },
        };
    }
}
