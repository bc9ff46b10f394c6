using System;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// A level of a hierarchy.
    /// </summary>
    [Serializable]
    public class Level : BaseOlapElement
    {
        private int levelDepth;
        private int cardinality;
        private int type;

        public Level()
        {
        }

        public Level(string uniqueName, string name, string caption, int levelNumber)
            : base(uniqueName, name, caption)
        {
            levelDepth = levelNumber;
            Ordinal = levelNumber;
        }

        /// <summary>
        /// LEVEL_NUMBER: 0 for the top level.
        /// </summary>
        public int LevelDepth
        {
            get { return levelDepth; }
            set { levelDepth = value; }
        }

        /// <summary>
        /// LEVEL_CARDINALITY: the (estimated) number of members on the level.
        /// </summary>
        public int Cardinality
        {
            get { return cardinality; }
            set { cardinality = value; }
        }

        /// <summary>
        /// LEVEL_TYPE of the schema rowset.
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
