using System;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// A hierarchy of a query result, with the number of its members met on the axis.
    /// </summary>
    [Serializable]
    public class ExtendedHierarchy : Hierarchy
    {
        private int memberCount;

        public ExtendedHierarchy()
        {
        }

        public ExtendedHierarchy(string uniqueName, string name, string caption)
            : base(uniqueName, name, caption)
        {
        }

        public ExtendedHierarchy(string uniqueName, string name, string caption, int memberCount)
            : base(uniqueName, name, caption)
        {
            this.memberCount = memberCount;
        }

        public int MemberCount
        {
            get { return memberCount; }
            set { memberCount = value; }
        }
    }
}
