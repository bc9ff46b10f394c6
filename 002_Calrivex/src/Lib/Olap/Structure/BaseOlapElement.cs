/*
 * Common base for elements of an OLAP cube structure. It holds an element's identifying strings
 * and a link to its parent, and it takes all identity from the unique name. Equality, hashing,
 * ordering, Key, Code and Identification all read or write that one field. The Dimension and
 * Hierarchy properties walk up the Parent chain according to the element's runtime type. ToCoord
 * packs the element, with the unique name of its resolved hierarchy, into a Coord for a surface
 * position.
 */
using System;
using System.Xml.Serialization;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Data;
namespace Calrivex.Lib.Olap.Structure
{
    [Serializable]
    public abstract class BaseOlapElement
        : IOlapElement, ISubParticle, IOID, IHierarchyProvider, IComparable, IGeneratorElement
    {
        /// <summary>
        /// Only read when this element is a Set, where its first entry takes precedence over the
        /// parent's hierarchy.
        /// </summary>
        public HierarchyCollection Hierarchies = new HierarchyCollection();
        private IOlapElement parent;
        private string caption;
        private string name;
        /// <summary>
        /// Backs UniqueName, Key, Code and Identification, so setting any of them changes equality
        /// and the hash code of an element already stored in a hashed collection.
        /// </summary>
        private string uniqueName;
        private string description;
        private int ordinal;
        public BaseOlapElement() { }
        public BaseOlapElement(string uniqueName, string name, string caption)
        {
            UniqueName = uniqueName;
            Name = name;
            Caption = caption;
        }
        public IOlapElement Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string UniqueName
        {
            get { return uniqueName; }
            set { uniqueName = value; }
        }
        public Dimension Dimension
        {
            // Resolves the owning Dimension by casting each step of the Parent chain to the type
            // expected at that depth. If a parent is of another type, the cast throws
            // InvalidCastException. If the chain is incomplete, the result is null, and any type
            // not listed also yields null.
            get
            {
                Dimension dimension = null;
                if (this is Hierarchy)
                {
                    if (Parent != null) dimension = (Dimension)Parent;
                }
                else if (this is Level)
                {
                    // Expects Level under Hierarchy under Dimension; if the hierarchy has no
                    // parent, it falls back to the hierarchy's own Dimension lookup.
                    if (Parent != null)
                    {
                        Hierarchy hierarchy = (Hierarchy)Parent;
                        if (hierarchy.Parent != null) dimension = (Dimension)hierarchy.Parent;
                        else if (hierarchy.Dimension != null) dimension = hierarchy.Dimension;
                    }
                }
                else if (this is Member)
                {
                    // Members may nest, so the loop climbs to the topmost member first. For member
                    // A1 under member A under level L, parent moves from A to no further, and L
                    // becomes the level whose grandparent is the dimension.
                    if (Parent != null)
                    {
                        Member member = (Member)this;
                        Level level = null;
                        if (member.Parent is Member)
                        {
                            Member parent = (Member)member.Parent;
                            while (parent.Parent is Member) parent = (Member)parent.Parent;
                            if (parent.Parent is Level) level = (Level)parent.Parent;
                        }
                        else if (member.Parent is Level)
                        {
                            level = (Level)member.Parent;
                        }
                        if (level != null && level.parent != null && level.Parent.Parent != null)
                        {
                            dimension = (Dimension)level.Parent.Parent;
                        }
                    }
                }
                else if (this is OlapElementProperty)
                {
                    // A property is expected to sit directly under a Level.
                    if (Parent != null)
                    {
                        Level level = (Level)Parent;
                        if (level.parent != null)
                        {
                            Hierarchy hierarchy = (Hierarchy)level.Parent;
                            if (hierarchy.Parent != null) dimension = (Dimension)hierarchy.Parent;
                        }
                    }
                }
                else if (this is Set)
                {
                    // A Set borrows the dimension of its parent's hierarchy rather than looking at
                    // its own Hierarchies list.
                    if (Parent != null)
                    {
                        if (Parent.Hierarchy != null)
                        {
                            Hierarchy hierarchy = Parent.Hierarchy;
                            if (hierarchy.Parent != null) dimension = (Dimension)hierarchy.Parent;
                        }
                    }
                }
                return dimension;
            }
        }
        public Hierarchy Hierarchy
        {
            // Follows the same type-by-type walk as Dimension but stops one step lower. A
            // Hierarchy returns itself, and a nested Member climbs to its topmost member and
            // returns that member's level's parent.
            get
            {
                Hierarchy hierarchy = null;
                if (this is Hierarchy)
                {
                    hierarchy = (Hierarchy)this;
                }
                else if (this is Level)
                {
                    if (Parent != null) hierarchy = (Hierarchy)Parent;
                }
                else if (this is Member)
                {
                    if (Parent != null)
                    {
                        Member member = (Member)this;
                        Level level = null;
                        if (member.Parent is Member)
                        {
                            Member parent = (Member)member.Parent;
                            while (parent.Parent is Member) parent = (Member)parent.Parent;
                            if (parent.Parent is Level) level = (Level)parent.Parent;
                        }
                        else if (member.Parent is Level)
                        {
                            level = (Level)member.Parent;
                        }
                        if (level != null && level.parent != null)
                        {
                            hierarchy = (Hierarchy)level.Parent;
                        }
                    }
                }
                else if (this is OlapElementProperty)
                {
                    if (Parent != null)
                    {
                        Level level = (Level)Parent;
                        if (level.parent != null)
                        {
                            hierarchy = (Hierarchy)level.Parent;
                        }
                    }
                }
                else if (this is Set)
                {
                    // Returns early, so an explicit hierarchy on the set wins over the one
                    // inherited from Parent.
                    if (Hierarchies.Count > 0) return Hierarchies[0];
                    else if (Parent != null && Parent.Hierarchy != null) return Parent.Hierarchy;
                }
                return hierarchy;
            }
        }
        public override int GetHashCode()
        {
            // Kept consistent with Equals: equal unique names give equal hashes, and all elements
            // without a unique name hash to zero.
            return (uniqueName != null) ? uniqueName.GetHashCode() : 0;
        }
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Any two BaseOlapElement instances with the same unique name are equal regardless of
            // their concrete type, and two with null unique names are also equal; other objects
            // fall back to reference equality.
            if (obj is BaseOlapElement) return ((BaseOlapElement)obj).uniqueName == uniqueName;
            return base.Equals(obj);
        }
        public Coord ToCoord(CoordSurface surface, int axisIndex, int row, int col)
        {
            // Stays null when no hierarchy resolves, for example for a Cube or a Dimension.
            string hierarchyName = null;
            bool isMember = this is Member;
            if (this.Hierarchy != null) hierarchyName = this.Hierarchy.uniqueName;
            Coord coord = new Coord(surface, axisIndex, hierarchyName , uniqueName, isMember, row, col, caption);
            // The first matching check wins, so an element whose type matches several of these
            // entries gets the earliest one listed.
            if (this is Cube) coord.ElementType = CoordType.Cube;
            else if (this is Dimension) coord.ElementType = CoordType.Dimension;
            else if (this is Hierarchy) coord.ElementType = CoordType.Hierarchy;
            else if (this is Level) coord.ElementType = CoordType.Level;
            else if (this is Measure) coord.ElementType = CoordType.Measure;
            else if (this is Member) coord.ElementType = CoordType.Member;
            else coord.ElementType = CoordType.Unknown;
            return coord;
        }
        public override string ToString()
        {
            // Prefers the caption, then the unique name, and gives an empty string when both are
            // null.
            return String.Format("{0}", caption != null ? caption : uniqueName != null ? uniqueName : String.Empty);
        }
        public string Key
        {
            get { return uniqueName; }
            set { uniqueName = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public Calrivex.Lib.Core.IPID Identification
        {
            // Each read builds a new PID from the current unique name.
            get { return new PID(uniqueName); }
            set { uniqueName = value.Key; }
        }
        public int Ordinal
        {
            get { return ordinal; }
            set { ordinal = value; }
        }
        /// <summary>
        /// Overrides may change what is read, but this setter always writes the unique name
        /// directly.
        /// </summary>
        public virtual string Code
        {
            get { return UniqueName; }
            set { uniqueName = value; }
        }
        public int CompareTo(object obj)
        {
            // Uses the string's culture-sensitive comparison. It returns -1 whenever the other
            // object is null or not an IOlapElement, or when this element has no unique name, even
            // if both sides would otherwise match.
            if (obj != null && obj is IOlapElement && uniqueName != null) return uniqueName.CompareTo(((IOlapElement)obj).UniqueName);
            else return -1;
        }
        public static bool operator ==(BaseOlapElement a, BaseOlapElement b)
        {
            // The casts to object make the null checks use reference comparison; calling this
            // operator on the operands would recurse.
            object a2 = (object)a;
            object b2 = (object)b;
            if (a2 == null && b2 == null)
            {
                return true;
            }
            else if (a2 == null && b2 != null)
            {
                return false;
            }
            else
            {
                // Here a is not null, so Equals is safe to call, and a null b makes it return
                // false.
                return a.Equals((object)b);
            }
        }

        public static bool operator !=(BaseOlapElement a, BaseOlapElement b)
        {
            object a2 = (object)a;
            object b2 = (object)b;
            if (a2 == null && b2 == null)
            {
                return false;
            }
            else if (a2 == null && b2 != null)
            {
                return true;
            }
            else
            {
                // Mirrors the equality operator case by case, so a != b is always the negation of
                // a == b.
                return !a.Equals((object)b);
            }
        }
    }
}
