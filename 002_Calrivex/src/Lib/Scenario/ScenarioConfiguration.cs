/*
 * Holds the shared naming settings for scenario objects and helpers that turn SQL Server object
 * names into bracket-quoted text. ScenarioConfiguration supplies defaults for the plan schema,
 * suffix, version table and columns. DwConfiguration adds batch, timeout, notification and
 * cancellation settings. DbObjInfo formats names, DbObjAddress adds a connection string with
 * provider parts removed, and DwScenarioDefinition adds a column-to-formula map. Each of them
 * converts implicitly to its ToString text.
 */
using System;
using System.Security;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.ServiceModel.Description;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Scenario;
using System.Collections.Generic;
using Microsoft.AnalysisServices;
using System.Data.SqlClient;

namespace Calrivex.Lib.Scenario
{
    public class ScenarioConfiguration : IScenarioConfiguration
    {
        public string PlanSchema
        {
            get { return planSchema; }
            set { planSchema = value; }
        }
        public string ScenarioSuffix
        {
            get { return scenarioSuffix; }
            set { scenarioSuffix = value; }
        }
        public string PlanVersionsTable
        {
            get { return planVersionsTable; }
            set { planVersionsTable = value; }
        }
        public string PlanVersionColumnName
        {
            get { return planVersionColumnName; }
            set { planVersionColumnName = value; }
        }
        public string PagingColumnName
        {
            get { return pagingColumnName; }
            set { pagingColumnName = value; }
        }


        /// <summary>
        /// These defaults apply until set; OlapFactory builds names such as Sales_Scenario and
        /// [BusinessInsights].[ScenarioVersions] from them.
        /// </summary>
        private string planSchema = "BusinessInsights";
        private string planVersionsTable = "ScenarioVersions";
        private string scenarioSuffix = "_Scenario";
        private string planVersionColumnName = "ScenarioVersion";
        private string pagingColumnName = "_RowIdForPaging";
    }

    public class DwConfiguration : ScenarioConfiguration
    {
        public DwScenarioDefinition Source;
        public bool DropExistingFactTables = false;
        public CancellationTokenSource CancelToken = new CancellationTokenSource();
        public int BatchSize = 50000;
        public int BulkCopyTimeout = 600;
        public int NotifyAfter = 1000;
    }

    public class DbObjInfo
    {
        public string Database;
        public string Schema = "dbo";
        public string Name;
        public string Type;

        public string FullPath
        {
            get
            {
                string d = string.Empty;
                if (!string.IsNullOrEmpty(Database))
                    d = string.Format("[{0}].", QuoteName(Database));
                return d + ToString();
            }
        }

        internal static string QuoteName(string name)
        {
            // Doubles each ']' so the name stays inside one bracket pair; null stays null.
            return name == null ? null : name.Replace("]", "]]");
        }

        public static implicit operator string(DbObjInfo t) { return t.ToString(); }

        /// <summary>
        /// Schema "dbo" and Name "Sales" give "[dbo].[Sales]", and an empty Schema drops the
        /// prefix. FullPath prepends the database, as in "[DW].[dbo].[Sales]".
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            if (!string.IsNullOrEmpty(Schema))
                s = string.Format("[{0}].", QuoteName(Schema));
            s += string.Format("[{0}]", QuoteName(Name));
            return s;
        }
    }

    public class DbObjAddress : DbObjInfo
    {
        public string ConnectionString;

        /// <summary>
        /// Uses the same filter as MeasureDataSource.SqlConnectionString: parts containing
        /// "provider=" are dropped, and each kept part gets ';' appended, including the empty part
        /// after a trailing ';'.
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

        public static implicit operator string(DbObjAddress t) { return t.ToString(); }
    }

    public class DwScenarioDefinition : DbObjAddress
    {
        public Dictionary<string, ScenarioFormula> SourceColumnsForPlanning = new Dictionary<string, ScenarioFormula>();

        public static implicit operator string(DwScenarioDefinition d) { return d.ToString(); }
    }
}
