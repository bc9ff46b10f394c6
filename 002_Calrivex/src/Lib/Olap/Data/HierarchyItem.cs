/*
 * Holds one OLAP hierarchy's caption, unique name and axis index, and saves and restores them as
 * three XML attributes of a single element. WriteXml writes Caption, UniqueName and Axis, and
 * ReadXml reads the same attribute names back through the property setters, so the names in the
 * two methods must keep matching.
 */
namespace Calrivex.Lib.Olap.Data
{
    using System.Xml;

    using System.Xml.Serialization;
    using System.Xml.Schema;

    using Calrivex.Lib;

    public class HierarchyItem : OlapDataItem, IXmlSerializable
    {
        /// <summary>
        /// Stays -1 after the parameterless constructor until ReadXml or the Axis setter assigns a
        /// value.
        /// </summary>
        private int axis = -1;
        public HierarchyItem()
        {
        }

        public HierarchyItem(string hierarchyCaption, string hierarchyUniqueName, int axis)
        {
            this.caption = hierarchyCaption;
            this.uniqueName = hierarchyUniqueName;
            this.axis = axis;
        }
        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }
        public string UniqueName
        {
            get { return this.uniqueName; }
            set { this.uniqueName = value; }
        }
        public int Axis
        {
            get { return axis; }
            set { axis = value; }
        }
        public override string ToString()
        {
            return this.caption;
        }
        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Caption", this.caption);
            writer.WriteAttributeString("UniqueName", this.uniqueName);
            writer.WriteAttributeString("Axis", this.axis.ToString());
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            this.Caption = reader.GetAttribute("Caption");
            this.UniqueName = reader.GetAttribute("UniqueName");
            // int.Parse throws if the Axis attribute is missing or not an integer, so the input
            // must carry the value WriteXml wrote.
            this.Axis = int.Parse(reader.GetAttribute("Axis"));
            // Skip moves the reader past this element, leaving it on the following node for the
            // caller.
            reader.Skip();
        }
        #endregion
    }
}
