using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// A cube as read from the schema rowsets: its dimensions (with hierarchies and levels),
    /// measures, KPIs and named sets.
    /// </summary>
    [Serializable]
    public class Cube : BaseOlapElement, ICloneable, IDisposable
    {
        private OlapCollection<Dimension> dimensions = new OlapCollection<Dimension>();
        private MeasureCollection measures = new MeasureCollection();
        private OlapCollection<Set> sets = new OlapCollection<Set>();
        private List<string> hierarchyDefaultMembers = new List<string>();
        private List<string> hierarchyAllMembers = new List<string>();

        public Measure DefaultMeasure;
        public string CatalogName;
        public string SchemaName;
        public string CubeType;
        public Guid CubeGuid;
        public string CreatedOn;
        public DateTime LastSchemaUpdate;
        public DateTime LastDataUpdate;
        public string SchemaUpdatedBy;
        public string DataUpdatedBy;
        public string IsDrillTroughEnabled;
        public string IsLinkable;
        public string IsWriteEnabled;
        public string IsSqlEnabled;
        public string BaseCubeName;
        public string CubeSource;

        public Cube()
        {
        }

        public Cube(string uniqueName, string name, string caption)
            : base(uniqueName, name, caption)
        {
        }

        public OlapCollection<Dimension> Dimensions
        {
            get { return dimensions; }
            set { dimensions = value; }
        }

        public MeasureCollection Measures
        {
            get { return measures; }
            set { measures = value; }
        }

        public OlapCollection<Set> Sets
        {
            get { return sets; }
            set { sets = value; }
        }

        /// <summary>
        /// DEFAULT_MEMBER of each hierarchy, one entry per level row read.
        /// </summary>
        public List<string> HierarchyDefaultMembers
        {
            get { return hierarchyDefaultMembers; }
        }

        /// <summary>
        /// ALL_MEMBER of each hierarchy, one entry per level row read.
        /// </summary>
        public List<string> HierarchyAllMembers
        {
            get { return hierarchyAllMembers; }
        }

        /// <summary>
        /// The dimension with the given unique name; an unknown name throws.
        /// </summary>
        public Dimension this[string dimensionUniqueName]
        {
            get { return dimensions[dimensionUniqueName]; }
        }

        /// <summary>
        /// Searches the hierarchies of every dimension; null when none has the unique name.
        /// </summary>
        public Hierarchy FindHierarchyByUniqueName(string uniqueName)
        {
            foreach (Dimension d in dimensions)
                foreach (Hierarchy h in d.Hierarchies)
                    if (h.UniqueName == uniqueName) return h;
            return null;
        }

        /// <summary>
        /// Searches the hierarchies of every dimension by name; null when none has the name.
        /// </summary>
        public Hierarchy FindHierarchyByName(string name)
        {
            foreach (Dimension d in dimensions)
                foreach (Hierarchy h in d.Hierarchies)
                    if (h.Name == name) return h;
            return null;
        }

        /// <summary>
        /// A deep copy (binary serialization), so the copy's collections can be changed freely.
        /// </summary>
        public object Clone()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, this);
                ms.Position = 0;
                return bf.Deserialize(ms);
            }
        }

        public void Dispose()
        {
            if (dimensions != null) dimensions.Clear();
            if (measures != null) measures.Clear();
            if (sets != null) sets.Clear();
            hierarchyDefaultMembers.Clear();
            hierarchyAllMembers.Clear();
            DefaultMeasure = null;
        }
    }
}
