using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// A cube dimension and its hierarchies.
    /// </summary>
    [Serializable]
    public class Dimension : BaseOlapElement
    {
        private OlapCollection<Hierarchy> hierarchies = new OlapCollection<Hierarchy>();
        private int dimensionType;

        public Dimension()
        {
        }

        public Dimension(string uniqueName, string name, string caption)
            : base(uniqueName, name, caption)
        {
        }

        /// <summary>
        /// The hierarchies of this dimension, keyed by unique name. Not saved: each hierarchy names
        /// this dimension as its parent, and the hierarchies are read from the cube built when the
        /// analysis runs.
        /// </summary>
        [CalrivexIgnoreProperty]
        public new OlapCollection<Hierarchy> Hierarchies
        {
            get { return hierarchies; }
            set { hierarchies = value; }
        }

        /// <summary>
        /// DIMENSION_TYPE of the schema rowset: 0 unknown, 1 time, 2 measure, 3 other.
        /// </summary>
        public int DimensionType
        {
            get { return dimensionType; }
            set { dimensionType = value; }
        }

        /// <summary>
        /// DimensionType as an enum; the schema codes 0 to 3 follow the enum's order (3, other, is a
        /// regular dimension), a code past them (17 geography...) is none of its named values.
        /// </summary>
        public DimensionTypeEnum Type
        {
            get { return (DimensionTypeEnum)dimensionType; }
            set { dimensionType = (int)value; }
        }

        /// <summary>
        /// The hierarchy with the given unique name; an unknown name throws.
        /// </summary>
        public Hierarchy this[string hierarchyUniqueName]
        {
            get { return hierarchies[hierarchyUniqueName]; }
        }
    }
}
