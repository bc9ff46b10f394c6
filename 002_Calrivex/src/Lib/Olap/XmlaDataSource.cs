/*
 * Wraps an XMLA document loaded from a reader or string and exposes it as a data container, a
 * query structure and an error text. A container assigned to Data takes precedence over the
 * OlapTable built from the document.
 */
using System;
using System.Xml;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap
{
    [Serializable]
    public class XmlaDataSource : IDataSource, IDataContainerProvider, IDataStructureProvider, IDisposable
    {
        private OlapTable OlapTable;

        // Not binary serialized (XmlaDocument can't be); a binary copy (Poly.Clone) keeps the
        // table built from it.
        [NonSerialized]
        private XmlaDocument xmla = new XmlaDocument();
        private IDataContainer _data;

        public XmlaDataSource()
        {

        }

        public XmlaDataSource(XmlReader r) : this()
        {
            xmla.Load(r);
        }

        public XmlaDataSource(String xml) : this()
        {
            Xmla.Load(xml);
        }

        /// <summary>
        /// Disposes and nulls the document; afterwards DataStructure and Error throw, while Data
        /// still returns an assigned container or a table already built.
        /// </summary>
        public void Dispose()
        {
            if (Xmla != null)
            {
                Xmla.Dispose();
                Xmla = null;
            }
        }

        public XmlaDocument Xmla
        {
            get { return xmla; }
            set { xmla = value; }
        }

        public IDataContainer Data
        {
            get
            {
                if (_data != null) return _data;
                // Built on first read and cached, so loading another document into Xmla later does
                // not rebuild it.
                if (OlapTable == null) OlapTable = OlapTable.FromXmla(xmla, 0, 0);
                return OlapTable;
            }
            set { _data = value; }
        }

        public object DataStructure
        {
            get { return xmla.Structure; }
            // The cast throws InvalidCastException for any non-null value that is not a
            // QueryStructure.
            set { xmla.Structure = (QueryStructure) value; }
        }

        public string Error
        {
            get
            {
                var result = string.Empty;
                if (xmla.Errors.Count > 0)
                {
                    // Each error gets a trailing CRLF, so errors "a" and "b" give "a\r\nb\r\n".
                    foreach (string error in xmla.Errors)
                    {
                        result = result + error + "\r\n";
                    }
                }
                return result;
            }
        }
    }
}
