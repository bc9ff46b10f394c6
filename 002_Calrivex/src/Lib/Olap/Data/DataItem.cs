/*
 * Base data item that orders itself by sending the comparison to the subtype both items share. It
 * also supplies overridable defaults for the value flag, the calculated flag and OlapValue.
 */
using System;


namespace Calrivex.Lib.Olap.Data
{
	/// <summary>
	/// Summary description for DataItem .
	/// </summary>
    [System.ComponentModel.TypeConverter(typeof(DataItemConverter))]
	public class DataItem : IComparable<DataItem>
	{
        #region IComparable<DataItem> Members

        public int CompareTo(DataItem d)
        {
            // A null argument sorts before this item.
            if (d == null) return 1;
            // Each branch applies only when both items have the same type, and the casts select
            // that type's own CompareTo overload.
            if (this is ValueItem && d is ValueItem)
            {
                return ((ValueItem)this).CompareTo((ValueItem)d);
            }
            if (this is MemberItem && d is MemberItem)
            {
                return ((MemberItem)this).CompareTo((MemberItem)d);
            }
            if (this is MemberPropertyItem && d is MemberPropertyItem)
            {
                return ((MemberPropertyItem)this).CompareTo((MemberPropertyItem)d);
            }
            // Items of different or unrecognized types compare as equal.
            return 0;
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DataItem() { }

        public void AddAttribute(string key, string value)
        {
            return;
        }

        public virtual bool IsValueItem => false;
        /// <summary>
        /// The setter discards its value, so IsCalculated stays false unless overridden.
        /// </summary>
        public virtual bool IsCalculated { get => false; set { } }
        public virtual OlapValue OlapValue => null;
	}
}
