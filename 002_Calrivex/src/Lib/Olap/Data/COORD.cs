/*
 * Coord records one entry placed on an OLAP grid: the surface and axis it sits on, its row and
 * column, and the cube element it shows, given by bracketed hierarchy, level and unique names and
 * a measure, member or hierarchy type. Most constructors first set the position through the
 * five-argument constructor. They then fill the element fields and call one of three Init
 * overloads, which derive ElementType, Level and Dimension from those names. The object-taking
 * constructors accept either another Coord to copy or a string of fields joined by "|:-)$".
 * Equality and hashing use only UniqueName, so entries for the same element at different positions
 * compare equal.
 */
using System;
using System.Linq;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// Every backing field below is marked NonSerialized, so binary serialization of a Coord
    /// carries none of these values.
    /// </summary>
    [Serializable]
    public class Coord
    {
        /// <summary>
        /// Row and Column of -1 and an Unknown type mark an entry that has no grid position yet.
        /// </summary>
        public Coord() {
            this.Row = -1;
            this.Column = -1;
            this.ElementType = CoordType.Unknown;
        }

        /// <summary>
        /// Assigns every value exactly as given and runs no Init, so Level and Dimension are not
        /// derived here.
        /// </summary>
        public Coord(int row, int col, CoordType elementType, CoordSurface surface, int axisIndex, string dimension, string hierarchy, string level, int levelNumber, string uniqueName, string caption, object value)
        {
            this.Row = row;
            this.Column = col;
            this.ElementType = elementType;
            this.Surface = surface;
            this.AxisIndex = axisIndex;
            this.Hierarchy = hierarchy;
            this.Dimension = dimension;
            this.Level = level;
            this.LevelNumber = levelNumber;
            this.UniqueName = uniqueName;
            this.Value = value;
            this.Caption = caption;            
        }

        /// <summary>
        /// Base for the chained constructors: it sets only position and caption, and ElementType
        /// stays Unknown from its field initializer until a caller or Init changes it.
        /// </summary>
        public Coord(CoordSurface surface, int axisIndex, int row, int col, string caption)
        {            
            this.AxisIndex = axisIndex;
            this.Row = row;
            this.Column = col;            
            this.Caption = caption;
            this.Surface = surface;
        }

        public Coord(CoordSurface surface, int axisIndex, int row, int col, string caption, object destination): this(surface, axisIndex, row, col, caption)
        {
            this.Destination = destination;
        }

        /// <summary>
        /// Passing false for isMember leaves the type Unknown unless Init finds the hierarchy is
        /// "[Measures]".
        /// </summary>
        public Coord(CoordSurface surface, int axisIndex, string hierarchy, string elementUniqueName, bool isMember, int row, int col, string caption) : this(surface, axisIndex, row, col, caption)
        {
            this.Hierarchy = hierarchy;
            this.UniqueName = elementUniqueName;            
            if (isMember) this.ElementType = CoordType.Member;
            Init();
        }

        /// <summary>
        /// Same as the previous constructor, but the caller supplies the dimension, so Init(string)
        /// stores it instead of deriving it.
        /// </summary>
        public Coord(CoordSurface surface, int axisIndex, string hierarchy, string dimension, string elementUniqueName, bool isMember, int row, int col, string caption) : this(surface, axisIndex, row, col, caption)
        {
            this.Hierarchy = hierarchy;
            this.UniqueName = elementUniqueName;
            if (isMember) this.ElementType = CoordType.Member;
            Init(dimension);
        }

        /// <summary>
        /// Derives the type and Level from Hierarchy and UniqueName, then always overwrites
        /// Dimension with the argument, even when it is null.
        /// </summary>
        private void Init(string dimension)
        {
            // The "[Measures]" hierarchy itself stays non-measure; only its children, such as a
            // named measure, become Measure.
            if ((this.Hierarchy != null) && (this.Hierarchy == "[Measures]"))
            {
                if (this.UniqueName != "[Measures]")
                    this.ElementType = CoordType.Measure;
            }
                
            // The measure check runs after the line above because that line may have just turned
            // the entry into a measure.
            if (this.IsMeasure)
            {
                this.Level = "[Measures]";
            }
            else if (this.IsMember && string.IsNullOrEmpty(Level))
            {
                // Lowercasing makes the ".[All]" suffix match in any letter case, while the
                // substring is still cut from the original name.
                string tmp = this.UniqueName.ToLower();
                if (tmp.EndsWith(".[all]"))
                {
                    // For "[Product].[Color].[All]" the index of "].[all]" is 16, so the prefix is
                    // the first 17 characters, "[Product].[Color]", and Level becomes
                    // "[Product].[Color].[(All)]".
                    this.Level = string.Format("{0}.[(All)]", this.UniqueName.Substring(0, (tmp.IndexOf("].[all]") + 1)));
                }
                else
                {
                    // For "[Product].[Color].&[Red]" the "].&[" match is at 16, giving Level
                    // "[Product].[Color]"; when no "].&[" occurs, IndexOf returns -1 and Level
                    // becomes an empty string.
                    this.Level = this.UniqueName.Substring(0, (this.UniqueName.IndexOf("].&[") + 1));
                }
            }
            this.Dimension = dimension;
        }
       
        /// <summary>
        /// Same parsing as the constructor without a cube, but Dimension is then looked up in the
        /// given cube's structure.
        /// </summary>
        public Coord(CoordSurface surface, int axisIndex, object coord, int row, int col, string caption, Calrivex.Lib.Olap.Structure.Cube cc):this(surface, axisIndex, row, col, caption)
        {            
            // Set when the source is a member, or when a parsed string names a hierarchy other
            // than "[Measures]"; it marks the entry as Member after the branches.
            bool flag = false;
            if (coord != null)
            {
                if (coord is Coord)
                {
                    Coord coords = (Coord)coord;
                    this.Hierarchy = coords.Hierarchy;
                    this.UniqueName = coords.UniqueName;
                    this.Level = coords.Level;
                    this.LevelNumber = coords.LevelNumber;
                    flag = coords.IsMember;
                    this.ElementType = coords.ElementType;
                    // The caption of the copied Coord replaces the caption argument passed to this
                    // constructor.
                    Caption = coords.Caption;
                }
                else if (coord is string)
                {
                    string str = (string)coord;
                    // A string without the separator copies nothing, leaving the entry Unknown
                    // with null names.
                    if (str.Contains("|:-)$"))
                    {
                        // Empty entries are dropped, so the parts are indexed after the split:
                        // parts 0 to 3 must exist, and part 2 must parse as an integer or
                        // Convert.ToInt32 throws.
                        string[] strArrays = str.Split(new string[] { "|:-)$" }, StringSplitOptions.RemoveEmptyEntries);
                        // A bare hierarchy name such as "Product" is wrapped to "[Product]", and a
                        // name already starting with '[' is kept.
                        this.Hierarchy = ((strArrays[0][0] != '[') ? ("[" + strArrays[0] + "]") : strArrays[0]);
                        this.Level = strArrays[1];
                        this.LevelNumber = Convert.ToInt32(strArrays[2]);
                        this.UniqueName = strArrays[3];
                        if (this.Hierarchy != "[Measures]")
                        {
                            flag = true;
                        }
                        else
                        {
                            this.ElementType = CoordType.Measure;
                        }
                        // Part 4 is optional; when it is absent the caption becomes empty and does
                        // not fall back to the caption argument.
                        Caption = strArrays.Length >= 5 && !string.IsNullOrEmpty(strArrays[4]) ? strArrays[4] : string.Empty;
                    }
                }
                if (flag)
                {
                    this.ElementType = CoordType.Member;
                }
            }
            Init(cc);
        }

        /// <summary>
        /// Repeats the type and Level derivation, then resolves Dimension from the cube before
        /// falling back to parsing names.
        /// </summary>
        private void Init(Calrivex.Lib.Olap.Structure.Cube cc)
        {
            if ((this.Hierarchy != null) && (this.Hierarchy == "[Measures]"))
            {
                if (this.UniqueName != "[Measures]")
                    this.ElementType = CoordType.Measure;
            }
            if (this.IsMeasure)
            {
                this.Level = "[Measures]";
            }
            else if (this.IsMember && string.IsNullOrEmpty(Level))
            {
                string tmp = this.UniqueName.ToLower();
                if (tmp.EndsWith(".[all]"))
                {
                    this.Level = string.Format("{0}.[(All)]", this.UniqueName.Substring(0, (tmp.IndexOf("].[all]") + 1)));
                }
                else
                {
                    this.Level = this.UniqueName.Substring(0, (this.UniqueName.IndexOf("].&[") + 1));
                }
            }
            if (this.Hierarchy != null)
            {
                // The first dimension that owns a hierarchy with a matching unique name wins, and
                // the method returns at once.
                foreach (Dimension d in cc.Dimensions)
                {
                    foreach (Hierarchy h in d.Hierarchies)
                    {
                        if (h.UniqueName == this.Hierarchy)
                        {
                            this.Dimension = d.UniqueName;
                            return;
                        }
                    }
                }

                // This fallback is reached only when no hierarchy in the cube matched; it takes a
                // Hierarchy prefix whose length comes from the position of "].[" in UniqueName.
                if (this.UniqueName.IndexOf("].[") > 0)
                {
                    this.Dimension = this.Hierarchy.Substring(0, (this.UniqueName.IndexOf("].[") + 1));
                }
                else
                {
                    this.Dimension = this.Hierarchy;
                }
            }
        }

        /// <summary>
        /// The same copy and parse logic as above, without a cube, so Init() derives Dimension from
        /// the names alone.
        /// </summary>
        public Coord(CoordSurface surface, int axisIndex, object coord, int row, int col, string caption) : this(surface, axisIndex, row, col, caption)
        {            
            bool flag = false;
            if (coord != null)
            {
                if (coord is Coord)
                {
                    Coord coords = (Coord)coord;                    
                    this.Hierarchy = coords.Hierarchy;
                    this.UniqueName = coords.UniqueName;
                    this.Level = coords.Level;
                    this.LevelNumber = coords.LevelNumber;
                    flag = coords.IsMember;
                    this.ElementType = coords.ElementType;
                    Caption = coords.Caption;
                }
                else if (coord is string)
                {
                    string str = (string)coord;
                    if (str.Contains("|:-)$"))
                    {
                        string[] strArrays = str.Split(new string[] { "|:-)$" }, StringSplitOptions.RemoveEmptyEntries);
                        this.Hierarchy = ((strArrays[0][0] != '[') ? ("[" + strArrays[0] + "]") : strArrays[0]);
                        this.Level = strArrays[1];
                        this.LevelNumber = Convert.ToInt32(strArrays[2]);
                        this.UniqueName = strArrays[3];
                        if (this.Hierarchy != "[Measures]")
                        {
                            flag = true;
                        }
                        else
                        {
                            this.ElementType = CoordType.Measure;
                        }
                        Caption = strArrays.Length >= 5 && !string.IsNullOrEmpty(strArrays[4]) ? strArrays[4] : string.Empty;
                    }
                }
                if (flag)
                {
                    this.ElementType = CoordType.Member;
                }
            }
            Init();
        }

        /// <summary>
        /// Builds a hierarchy-header entry straight from a structure object; no Init runs, and
        /// Level and LevelNumber stay at their defaults.
        /// </summary>
        public Coord(CoordSurface coordSurface, Hierarchy h, int row, int column, int subElements)
        {
            try
            {
                this.surface = coordSurface;
                // Columns map to axis 0 and Rows to axis 1, and any other surface gets -3.
                switch (this.surface)
                {
                    case CoordSurface.Columns:
                        this.AxisIndex = 0;
                        break;
                    case CoordSurface.Rows:
                        this.AxisIndex = 1;
                        break;
                    default:
                        this.AxisIndex = -3;
                        break;
                }

                this.ElementType = CoordType.Hierarchy;
                this.UniqueName = h.UniqueName;
                this.Hierarchy = h.Hierarchy.UniqueName;
                this.Dimension = h.Dimension.UniqueName;
                this.Caption = h.Caption;
                this.Row = row;
                this.Column = column;
                this.SubElements = subElements;
            }
            catch (Exception e)
            {
                Utility.Log("COORD(surface, hierarchym row, col, subElements)", e);
                throw e;
            }
        }

        /// <summary>
        /// Name-only derivation used when neither a cube nor an explicit dimension is available.
        /// </summary>
        private void Init()
        {
            if ((this.Hierarchy != null) && (this.Hierarchy == "[Measures]"))
            {
                if (this.UniqueName != "[Measures]")
                    this.ElementType = CoordType.Measure;
            }
            if (this.IsMeasure)
            {
                this.Level = "[Measures]";
            }
            else if (this.IsMember && string.IsNullOrEmpty(Level))
            {
                string tmp = this.UniqueName.ToLower();
                if (tmp.EndsWith(".[all]"))
                {
                    this.Level = string.Format("{0}.[(All)]", this.UniqueName.Substring(0, (tmp.IndexOf("].[all]") + 1)));
                }
                else
                {
                        this.Level = this.UniqueName.Substring(0, (this.UniqueName.IndexOf("].&[") + 1));
                }
            }
            // Example: Hierarchy "[Product].[Color]" and UniqueName "[Product].[Color].&[Red]"
            // give "].[" at 8 in UniqueName, so Dimension is the first 9 characters of Hierarchy,
            // "[Product]".
            if (Hierarchy != null)
            {
                if (UniqueName.IndexOf("].[") > 0)
                {
                    // A single-part hierarchy such as "[Time]" contains no "].[", so it is itself
                    // taken as the dimension.
                    if (Hierarchy.IndexOf("].[") > 0)
                        Dimension = Hierarchy.Substring(0, (this.UniqueName.IndexOf("].[") + 1));
                    else
                        Dimension = Hierarchy;
                }
                else
                {
                    Dimension = this.Hierarchy;
                }
            }
        }

        [NonSerialized]
        private int axisIndex;        
        public int AxisIndex
        {
            get { return axisIndex; }
            set { axisIndex = value; }
        }

        [NonSerialized]
        private int row;
        public int Row
        {
            get { return row; }
            set { row = value; }
        }

        [NonSerialized]
        private int column;
        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        [NonSerialized]
        private int levelNumber = 0;
        public int LevelNumber
        {
            get { return levelNumber; }
            set { levelNumber = value; }
        }

        /// <summary>
        /// Count given only by the hierarchy constructor; other constructors leave it 0.
        /// </summary>
        [NonSerialized]
        private int subElements;
        public int SubElements
        {
            get { return subElements; }
            set { subElements = value; }
        }

        [NonSerialized]
        private CoordType elementType = CoordType.Unknown;
        public CoordType ElementType
        {
            get { return elementType; }
            set { elementType = value; }
        }

        [NonSerialized]
        private string dimension = null;
        public string Dimension
        {
            get { return dimension; }
            set { dimension = value; }
        }

        [NonSerialized]
        private string hierarchy = null;
        public string Hierarchy
        {
            get { return hierarchy; }
            set { hierarchy = value; }
        }

        [NonSerialized]
        private string uniqueName = null;
        public string UniqueName
        {
            get { return uniqueName; }

            set { uniqueName = value; }
        }

        [NonSerialized]
        private string caption = null;
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        [NonSerialized]
        private string level = null;
        public string Level
        {
            get { return level; }
            set { level = value; }
        }
        
        [NonSerialized]
        private CoordSurface surface;
        public CoordSurface Surface
        {
            get { return surface; }
            set { surface = value; }
        }

        /// <summary>
        /// Extra object carried only by the constructor that takes a destination; no logic in this
        /// class reads it.
        /// </summary>
        [NonSerialized]
        private object destination = null;
        public object Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        [NonSerialized]
        private object value = null;
        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Apakah entry ini yang menunjukkan measure?
        /// </summary>
        public bool IsMeasure
        {
            get
            {
                return this.ElementType == CoordType.Measure;
            }
        }

        /// <summary>
        /// Apakah entry ini member?
        /// </summary>
        public bool IsMember
        {
            get
            {
                return this.ElementType == CoordType.Member;
            }
        }

        /// <summary>
        /// Consistent with Equals: both use only UniqueName, and a null name hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return this.UniqueName == null ? 0 : this.UniqueName.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            bool equal = false;

            if (obj is Coord)
            {
                // Position, surface and type are ignored, so two Coords with the same UniqueName
                // are equal, including two with null names.
                equal = this.UniqueName == ((Coord)obj).UniqueName;
            }
            else
            {
                // For any object that is not a Coord, this falls back to reference equality from
                // object.
                equal = base.Equals(obj);
            }

            return equal;
        }

        public override string ToString()
        {
            // ElementType fills placeholder {9}, so the type prints first; a null Level prints as
            // empty.
            return string.Format("{9};uniquename={0};surface={1};axis={2};row={3};col={4};member={5};measure={6};level={7};levelNumber={8};", 
                UniqueName, Surface, AxisIndex, Row, Column, IsMember, IsMeasure, this.Level == null ? string.Empty : this.Level, LevelNumber, ElementType);
        }

        /// <summary>
        /// The finalizer only sets reference properties to null and releases nothing else.
        /// </summary>
        ~Coord()
        {
            Dimension = null;
            Hierarchy = null;
            UniqueName = null;
            Caption = null;
            Level = null;
            Destination = null;            
        }
    }
}
