using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
	/// Class containing more data fields - Olap MemberItem
    /// </summary>
    public class MemberItem : OlapDataItem, IXmlSerializable
    {
        /// <summary>
        /// Row and column are spreadsheet positions and start at 0 until set.
        /// </summary>
        private string levelUniqueName;
        private string hierarchyUniqueName;
        private string hierarchyCaption;
        private string levelCaption;
        private int levelDepth;
        private int row;
        private int column;
        /// <summary>
        /// Stays -1 until an axis is given, as with the parameterless constructor.
        /// </summary>
        private int axis = -1;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MemberItem()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="c"></param>
        public MemberItem(Coord c)
            : this(c.Caption, c.UniqueName, c.AxisIndex)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="memberCaption"></param>
        /// <param name="memberUniqueName"></param>
        /// <param name="axis"></param>
        public MemberItem(string memberCaption, string memberUniqueName, int axis)
        {
            // Sets the backing fields directly; row, column and the hierarchy and level details
            // keep their defaults.
            this.caption = memberCaption;
            this.uniqueName = memberUniqueName;
            this.axis = axis;
        }

        /// <summary>
        /// Constructor - copy ctor.
        /// </summary>
        /// <param name="mi"></param>
        public MemberItem(MemberItem mi)
        {
            // Copies every property, IsCalculated included. A null mi throws
            // NullReferenceException.
            this.Axis = mi.Axis;
            this.Caption = mi.Caption;
            this.Column = mi.Column;
            this.HierarchyCaption = mi.HierarchyCaption;
            this.HierarchyUniqueName = mi.HierarchyUniqueName;
            this.IsCalculated = mi.IsCalculated;
            this.LevelCaption = mi.LevelCaption;
            this.LevelDepth = mi.LevelDepth;
            this.LevelUniqueName = mi.LevelUniqueName;
            this.Row = mi.Row;
            this.UniqueName = mi.UniqueName;
        }

        /// <summary>
        /// Compares the current instance of the class with another <see cref="MemberItem"/> instance and indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="m">
        /// A <see cref="MemberItem"/> instance to compare with current instance.
        /// </param>
        /// <returns>
        /// An <see cref="int"/> representing the relative position of the objects in the sort order. The return value has these meanings: Less than zero This instance precedes value in the sort order. Zero This instance occurs in the same position in the sort order as value. Greater than zero This instance follows value in the sort order.
        /// </returns>
        public int CompareTo(MemberItem m)
        {
            // A null argument sorts before this instance.
            if (m == null)
                return 1;

            // Orders by caption, culture-sensitively, while == matches by unique name, so two
            // items can compare as 0 yet be unequal. A null Caption on this instance throws
            // NullReferenceException.
            return this.Caption.CompareTo(m.Caption);
        }

        /// <summary>
        /// Indicates whether the MemberItem is a Measure - always false.
        /// </summary>
        public virtual bool IsMeasure
        {
            get
            {
                // Virtual so a derived type can report itself as a measure.
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the row. - In Excel space.
        /// </summary>
        public int Row
        {
            get => row;
            set => row = value;
        }

        /// <summary>
        /// Gets or sets the column. - In Excel space.
        /// </summary>
        public int Column
        {
            get => column;
            set => column = value;
        }

        /// <summary>
        /// Gets or sets the axis.
        /// </summary>
        public int Axis
        {
            get
            {
                return this.axis;
            }
            set
            {
                this.axis = value;
            }
        }

        /// <summary>
        /// Gets or sets the hierarchy unique name.
        /// </summary>
        public string HierarchyUniqueName
        {
            get
            {
                return this.hierarchyUniqueName;
            }
            set
            {
                this.hierarchyUniqueName = value;
            }
        }

        /// <summary>
        /// Gets or sets the hierarchy caption.
        /// </summary>
        public string HierarchyCaption
        {
            get
            {
                return this.hierarchyCaption;
            }
            set
            {
                this.hierarchyCaption = value;
            }
        }

        /// <summary>
        /// Gets or sets the level unique name.
        /// </summary>
        public string LevelUniqueName
        {
            get
            {
                return this.levelUniqueName;
            }
            set
            {
                this.levelUniqueName = value;
            }
        }

        /// <summary>
        /// Gets or sets the level caption.
        /// </summary>
        public string LevelCaption
        {
            get
            {
                return this.levelCaption;
            }
            set
            {
                this.levelCaption = value;
            }
        }

        /// <summary>
        /// Gets or sets the level depth.
        /// </summary>
        public int LevelDepth
        {
            get
            {
                return this.levelDepth;
            }
            set
            {
                this.levelDepth = value;
            }
        }

        /// <summary>
        /// Provides the best <see cref="String"/> representation of this instance object.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> representation of the instance.
        /// </returns>
        public override string ToString()
        {
            return this.caption;
        }

        /// <summary>
        /// Checks for equality of two <see cref="MemberItem"/> objects
        /// Overloaded Operator
        /// </summary>
        /// <param name="m1">
        /// A <see cref="MemberItem"/> object
        /// </param>
        /// <param name="m2">
        /// A <see cref="MemberItem"/> object
        /// </param>
        /// <returns>
        /// A <see cref="bool"/> instance
        /// </returns>
        public static bool operator ==(MemberItem m1, MemberItem m2)
        {
            // Also covers both sides being null, which count as equal.
            if (object.ReferenceEquals(m1, m2))
            {
                return true;
            }

            // The == operator is overloaded here, hence the null checks go through ReferenceEquals
            if (object.ReferenceEquals(m1, null) || object.ReferenceEquals(m2, null))
                return false;

            // Need to check only with the Unique Name of the object for equality, hence overloaded the operators
            if (m1.UniqueName == m2.UniqueName)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks for inequality of two <see cref="MemberItem"/> objects
        /// Overloaded Operator
        /// </summary>
        /// <param name="m1">
        /// A <see cref="MemberItem"/> objects
        /// </param>
        /// <param name="m2">
        /// A <see cref="MemberItem"/> object
        /// </param>
        /// <returns>
        /// A <see cref="bool"/>
        /// </returns>
        public static bool operator !=(MemberItem m1, MemberItem m2)
        {
            // Defined through == so the two operators always agree.
            return !(m1 == m2);
        }

        /// <summary>
        /// Provides the Hashcode of the current object
        /// </summary>
        /// <returns>
        /// A <see cref="int"/> object instance
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Provides equality of the object with the given object
        /// </summary>
        /// <param name="obj">
        /// A <see cref="object"/> instance
        /// </param>
        /// <returns>
        /// A <see cref="bool"/> instance
        /// </returns>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Implement to return null
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Writes to the XmlWriter
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // A null string is written as an empty attribute and so reads back as an empty string.
            // Numbers are written in the current culture, which is also what int.Parse in ReadXml
            // uses.
            writer.WriteAttributeString("Caption", this.Caption);
            writer.WriteAttributeString("Row", this.Row.ToString());
            writer.WriteAttributeString("Column", this.Column.ToString());
            writer.WriteAttributeString("Axis", this.Axis.ToString());
            writer.WriteAttributeString("HierarchyUniqueName", this.HierarchyUniqueName);
            writer.WriteAttributeString("HierarchyCaption", this.HierarchyCaption);
            writer.WriteAttributeString("LevelUniqueName", this.LevelUniqueName);
            writer.WriteAttributeString("LevelCaption", this.LevelCaption);
            writer.WriteAttributeString("LevelDepth", this.LevelDepth.ToString());
            writer.WriteAttributeString("UniqueName", this.uniqueName);
        }

        /// <summary>
        /// Reads the XmlReader
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Moves onto the element so its attributes can be read. They are looked up by name, so
            // their order need not match WriteXml.
            reader.MoveToContent();
            this.Caption = reader.GetAttribute("Caption");
            // A missing Row, Column, Axis or LevelDepth attribute throws ArgumentNullException,
            // and a non-integer one throws FormatException. Properties set before the failure keep
            // their new values.
            this.Row = int.Parse(reader.GetAttribute("Row"));
            this.Column = int.Parse(reader.GetAttribute("Column"));
            this.Axis = int.Parse(reader.GetAttribute("Axis"));
            this.hierarchyUniqueName = reader.GetAttribute("HierarchyUniqueName");
            this.HierarchyCaption = reader.GetAttribute("HierarchyCaption");
            this.LevelUniqueName = reader.GetAttribute("LevelUniqueName");
            this.LevelCaption = reader.GetAttribute("LevelCaption");
            this.LevelDepth = int.Parse(reader.GetAttribute("LevelDepth"));
            this.UniqueName = reader.GetAttribute("UniqueName");
            reader.Skip();
        }

        #endregion
    }
}
