/*
 * Extends a member item with a coordinate path, a position, an offset and lists of custom header
 * unique names and captions. Coordinate joins Coordinates with commas and caches the joined text
 * once it is non-empty. The constructor that takes a MemberItem creates all three lists and sets
 * Position to 0. The parameterless constructor leaves Coordinates null until it is assigned.
 */
using System;
using System.Collections.Generic;



namespace Calrivex.Lib.Olap.Data
{
    public class UserHeaderItem : MemberItem
    {
        private string coord;
        public string Coordinate
        {
            get
            {
                // Built once and cached; because an empty result also re-enters this branch, a
                // path with no items is rebuilt on each read.
                if (String.IsNullOrEmpty(coord))
                {
                    coord = string.Empty;
                    foreach (string item in Coordinates)
                    {
                        coord += "," + item;
                    }
                    // Drops the leading comma; for example ["A","B"] builds ",A,B" and returns
                    // "A,B".
                    if (coord.Length > 0)
                        coord = coord.Substring(1);
                }
                // Once cached, later changes to Coordinates are not reflected in this value.
                return coord;
            }
            
        }

        private int offset;
        public int Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        
        public List<string> Coordinates { get; set; }
        public List<string> CustomHeadersUniqueNames { get; set; }
        public List<string> CustomHeaderCaptions { get; set; }

        private int position;
        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public UserHeaderItem()
        {
            this.CustomHeadersUniqueNames = new List<string>();
            this.CustomHeaderCaptions = new List<string>();
        }

        public UserHeaderItem(MemberItem mi)
            : base(mi.Caption, mi.UniqueName, mi.Axis)
        {
            this.Coordinates = new List<string>();
            this.CustomHeadersUniqueNames = new List<string>();
            this.CustomHeaderCaptions = new List<string>();
            this.Position = 0;
        }
    }
}
