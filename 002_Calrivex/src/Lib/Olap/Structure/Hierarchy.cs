using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// A hierarchy of a dimension with its levels.
    /// </summary>
    [Serializable]
    public class Hierarchy : BaseOlapElement
    {
        /// <summary>
        /// HIERARCHY_ORIGIN of the schema rowset; the numeric codes parse straight into this enum.
        /// </summary>
        [Serializable]
        public enum HierarchyOrigin
        {
            FirstBuilt = 0,
            UserDefined = 1,
            Attribute = 2,
            Regular = 3,
            BuiltbyAttribute = 4,
            SingleLevel = 5
        }

        /// <summary>
        /// Stands for the hierarchy of elements that belong to no cube hierarchy (calculated
        /// design elements).
        /// </summary>
        public static readonly Hierarchy Internal = new Hierarchy("[Internal]", "Internal", "Internal");

        private OlapCollection<Level> levels = new OlapCollection<Level>();
        private HierarchyOrigin origin = HierarchyOrigin.UserDefined;
        private string displayFolder;
        private string allMember;
        private string defaultMember;

        public Hierarchy()
        {
        }

        public Hierarchy(string uniqueName, string name, string caption)
            : base(uniqueName, name, caption)
        {
        }

        /// <summary>
        /// Not saved: each level names this hierarchy as its parent, and the levels are read from
        /// the cube built when the analysis runs.
        /// </summary>
        [CalrivexIgnoreProperty]
        public OlapCollection<Level> Levels
        {
            get { return levels; }
            set { levels = value; }
        }

        public HierarchyOrigin Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        public string DisplayFolder
        {
            get { return displayFolder; }
            set { displayFolder = value; }
        }

        public string AllMember
        {
            get { return allMember; }
            set { allMember = value; }
        }

        public string DefaultMember
        {
            get { return defaultMember; }
            set { defaultMember = value; }
        }

        /// <summary>
        /// The level with the given unique name; an unknown name throws.
        /// </summary>
        public Level this[string levelUniqueName]
        {
            get { return levels[levelUniqueName]; }
        }
    }
}
