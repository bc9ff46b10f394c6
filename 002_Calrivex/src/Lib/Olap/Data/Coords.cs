/*
 * A list of Coord entries with queries over it: whether any entry or the last one is a measure,
 * which surface the entries lie on, the subset on one axis, and captions joined with ' | ' for all
 * entries or only those on rows or columns. RemoveHierarchy and ContainsDimension match entries by
 * the hierarchy and dimension names they carry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Calrivex.Lib.Olap.Structure;
using System.Xml.Serialization;

namespace Calrivex.Lib.Olap.Data
{
    public class Coords : List<Coord>
    {
        public bool ContainsMeasure
        {
            get
            {
                foreach (Coord c in this)
                    if (c.IsMeasure)
                        return true;
                return false;
            }
        }



        /// <summary>
        /// An empty list counts as not ending in a measure.
        /// </summary>
        public bool LastIsMeasure
        {
            get
            {
                if (this.Count > 0)
                    return this[this.Count - 1].IsMeasure;
                else
                    return false;
            }
        }

        /// <summary>
        /// Counts entries per surface: the result is Rows, Columns or Data when only that surface
        /// occurs, Mixed only when all three occur, and Unknown otherwise, e.g. two row entries
        /// plus one column entry and no data entry give Unknown; entries on any other surface are
        /// not counted.
        /// </summary>
        public CoordSurface Surface
        {
            get
            {
                CoordSurface result = CoordSurface.Unknown;
                int r = 0;
                int c = 0;
                int d = 0;
                foreach (Coord coord in this)
                {
                    switch (coord.Surface)
                    {
                        case CoordSurface.Rows:
                            r++;
                            break;
                        case CoordSurface.Columns:
                            c++;
                            break;
                        case CoordSurface.Data:
                            d++;
                            break;
                    }
                }
                if (r != 0 && c != 0 && d != 0)
                {
                    result = CoordSurface.Mixed;
                }
                else
                    if (r != 0 && c == 0 && d == 0)
                {
                    result = CoordSurface.Rows;
                }
                else
                        if (r == 0 && c != 0 && d == 0)
                {
                    result = CoordSurface.Columns;
                }
                else
                            if (r == 0 && c != 0 && d == 0)
                {
                    result = CoordSurface.Columns;
                }
                else
                                if (r == 0 && c == 0 && d != 0)
                {
                    result = CoordSurface.Data;
                }
                return result;
            }
        }

        /// <summary>
        /// Each entry is followed by CRLF, the last one included.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            foreach (Coord c in this)
                s += c.ToString() + "\r\n";
            return s;
        }

        /// <summary>
        /// Returns a new list, so adding to or removing from the result leaves this one unchanged;
        /// an axis with no entries gives an empty list.
        /// </summary>
        public Coords OnAxis(int axisIndex)
        {
            Coords cs = new Coords();
            foreach (Coord c in this)
            {
                if (c.AxisIndex == axisIndex)
                    cs.Add(c);
            }
            return cs;
        }

        /// <summary>
        /// Returns the caption to be shown in the header
        /// </summary>
        public string Caption
        {
            get
            {
                string caption = string.Empty;
                // Every entry adds its caption plus ' | ' and the trailing three characters are
                // cut, e.g. Germany and Sales give 'Germany | Sales'; an empty list gives an empty
                // string.
                foreach (Coord coord in this)
                    caption += String.Format("{0} | ", coord.Caption);
                if (!string.IsNullOrEmpty(caption))
                    caption = caption.Substring(0, caption.Length - 3);
                return caption;
            }
        }

        /// <summary>
        /// Returns the caption to be shown in the row header
        /// </summary>
        public string RowCaptions
        {
            get
            {
                string caption = string.Empty;
                foreach (Coord coord in this)
                {
                    // Same joining as Caption, restricted to entries on the Rows surface.
                    if (coord.Surface == CoordSurface.Rows)
                        caption += String.Format("{0} | ", coord.Caption);
                }
                if (!string.IsNullOrEmpty(caption))
                    caption = caption.Substring(0, caption.Length - 3);
                return caption;
            }
        }

        /// <summary>
        /// Returns the caption to be shown in the column header
        /// </summary>
        public string ColumnCaptions
        {
            get
            {
                string caption = string.Empty;
                foreach (Coord coord in this)
                {
                    // Same joining as Caption, restricted to entries on the Columns surface.
                    if (coord.Surface == CoordSurface.Columns)
                        caption += String.Format("{0} | ", coord.Caption);
                }
                if (!string.IsNullOrEmpty(caption))
                    caption = caption.Substring(0, caption.Length - 3);
                return caption;
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries not yet visited; every entry whose
        /// Hierarchy equals h is removed, and h must not be null because Equals is called on it.
        /// </summary>
        public void RemoveHierarchy(string h)
        {
            for (int i = this.Count - 1; i >= 0; i--)
            {
                if (h.Equals(this[i].Hierarchy))
                    this.RemoveAt(i);
            }
        }

        /// <summary>
        /// Matches on the dimension's unique name and returns true at the first entry that carries
        /// it.
        /// </summary>
        public bool ContainsDimension(Dimension d)
        {
            foreach(Coord z in this)
            {
                if (z.Dimension == d.UniqueName)
                    return true;
            }
            return false;
        }
    }
}
