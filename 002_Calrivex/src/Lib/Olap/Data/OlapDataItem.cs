/*
 * Data item carrying a caption and unique name, which it uses to sort and to display itself.
 */
using System;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Lib.Olap.Data
{
	/// <summary>
	/// Summary description for OlapDataItem.
	/// </summary>
    [System.ComponentModel.TypeConverter(typeof(DataItemConverter))]
	public class OlapDataItem : DataItem , IComparable
	{
		protected string caption ;
		protected string uniqueName ;
		/// <summary>
		/// Constructor
		/// </summary>

		public OlapDataItem()
		{
		}

		public string Caption { get { return caption; } set{caption=value;} }
		public string UniqueName { get { return uniqueName; } set{uniqueName=value;} }
		
        public int CompareTo(object obj)
        {
            // The argument's runtime type picks the key: a MemberPropertyItem compares captions,
            // and another OlapDataItem compares unique names. Any other object compares as equal.
            if (obj is MemberPropertyItem) return caption.CompareTo(((OlapDataItem)obj).Caption);
            else if (obj is OlapDataItem) return uniqueName.CompareTo(((OlapDataItem)obj).uniqueName);
            else return 0;
        }

		
        override public string ToString()
		{
			return caption;
		}
	}
}
