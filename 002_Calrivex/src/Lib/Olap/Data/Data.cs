/*
 * Holds small data-item types: a TypeConverter that turns DataItem values into their ToString
 * text, an EmptyHeaderItem that shows and serializes as nothing, and HierarchyDataItem, a
 * read-only record of a hierarchy's and level's names and captions plus index, depth and axis, all
 * set in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Xml;
using System.Xml.Schema;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// This converter simply returns a String representation 
    /// of the property as the IRecord interface is IEnumerable.
    /// </summary>
    public class DataItemConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Announcing string support lets property grids and bindings ask for the text form of
            // a DataItem.
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// Only DataItem values asked for as string are converted here; a DataItem asked for any
        /// other type comes back unchanged, and every non-DataItem value goes to the base
        /// converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            object result = value;

            if (value is DataItem)
            {
                if (destinationType == typeof(string))
                {
                    result = value.ToString();
                }
            }
            else
                result = base.ConvertTo(context, culture, value, destinationType);

            return result;
        }
    }

    /// <summary>
    /// Beinhaltet leere Inhalte wie sie bei Hierarchien im RowHeader vorkommen.
    /// </summary>
    public class EmptyHeaderItem : DataItem, IXmlSerializable
    {
        #region Methods

        /// <summary>
        /// Empty text makes a header cell holding this item show nothing.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
        #endregion

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Writes no content, so the serialized element stays empty.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
        }

        /// <summary>
        /// Skip moves the reader past the whole element, so the caller's reader continues at the
        /// next node instead of stopping inside this one.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.Skip();
            
        }
    }

    public class HierarchyDataItem
    {
        /// <summary>
        /// Arguments are stored unchanged; axis comes fifth, before the two captions, so callers
        /// must keep that order.
        /// </summary>
        public HierarchyDataItem(string hierarchyUniqueName, int hierarchyIndex, string levelUniqueName, int levelDepth, int axis, string hierarchyCaption, string levelCaption)
        {
            this.hierarchyUniqueName = hierarchyUniqueName;
            this.hierarchyIndex = hierarchyIndex;
            this.levelUniqueName = levelUniqueName;
            this.levelDepth = levelDepth;
            this.hierarchyCaption = hierarchyCaption;
            this.levelCaption = levelCaption;
            this.axis = axis;
        }

        #region Properties

        public string HierarchyUniqueName
        {
            get { return hierarchyUniqueName; }
        }

        public int HierarchyIndex
        {
            get { return hierarchyIndex; }
        }

        public string LevelUniqueName
        {
            get { return levelUniqueName; }
        }

        public int LevelDepth
        {
            get { return levelDepth; }
        }

        public int Axis
        {
            get { return axis; }
        }

        public string HierarchyCaption
        {
            get { return hierarchyCaption; }
        }

        public string LevelCaption
        {
            get { return levelCaption; }
        }
        #endregion

        #region Members

        /// <summary>
        /// None of these fields has a property setter, so a HierarchyDataItem keeps its constructor
        /// values.
        /// </summary>
        string hierarchyUniqueName;
        int hierarchyIndex;
        string levelUniqueName;
        int levelDepth;
        int axis;
        string hierarchyCaption;
        string levelCaption;

        #endregion
    }
}
