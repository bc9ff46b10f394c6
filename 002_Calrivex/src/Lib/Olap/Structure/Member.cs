using System;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// A member of a level (its parent is the level or a parent member).
    /// </summary>
    [Serializable]
    public class Member : BaseOlapElement
    {
        private int childCount;
        private int memberType;

        public Member()
        {
        }

        public Member(string uniqueName, string name, string caption)
            : base(uniqueName, name, caption)
        {
        }

        /// <summary>
        /// CHILDREN_CARDINALITY: the number of children of the member.
        /// </summary>
        public int ChildCount
        {
            get { return childCount; }
            set { childCount = value; }
        }

        /// <summary>
        /// MEMBER_TYPE of the schema rowset (1 regular, 2 all, 3 measure, 4 formula).
        /// </summary>
        public int MemberType
        {
            get { return memberType; }
            set { memberType = value; }
        }

        /// <summary>
        /// Returns the last part of a unique name without its brackets, e.g. "[Measures].[Sales]"
        /// gives "Sales" and "[Product].[Category].&amp;[4]" gives "4". A name that does not end
        /// in a bracket is returned as it is, null as an empty string.
        /// </summary>
        public static string ExtractCaption(string uniqueName)
        {
            if (string.IsNullOrEmpty(uniqueName)) return string.Empty;
            string name = uniqueName.Trim();
            int start = name.LastIndexOf('[');
            if (!name.EndsWith("]") || start < 0) return name;
            return name.Substring(start + 1, name.Length - start - 2);
        }
    }
}
