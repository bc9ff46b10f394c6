/*
 * Tree node for subtotal grouping, linking a parent and children and holding the member it totals,
 * an object array of row values and a start and end row. Only the children list is created here;
 * parent, member and values stay null until assigned.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Lib.Olap
{
    public class SubtotalRow
    {
        private List<SubtotalRow> _children;
        private SubtotalRow _parent;
        private MemberItem _member;

        private Object[] _rowValues;
        private int startRow;
        private int endRow;

        public SubtotalRow()
        {
            // Allocated up front so child rows can be appended to a new node straight away.
            children = new List<SubtotalRow>();
        }

        public List<SubtotalRow> children
        {
            get { return _children; }
            set { _children = value; }
        }

        public SubtotalRow parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public MemberItem Member
        {
            get { return _member; }
            set { _member = value; }
        }

        public object[] RowValues
        {
            get { return _rowValues; }
            set { _rowValues = value; }
        }

        public int StartRow
        {
            get { return startRow; }
            set { startRow = value; }
        }

        public int EndRow
        {
            get { return endRow; }
            set { endRow = value; }
        }
    }
}
