// Stand-in for ADOMD.NET: AdomdCommand, an MDX statement sent as an XMLA Execute.
using System;
using System.IO;
using System.Xml;

namespace Microsoft.AnalysisServices.AdomdClient
{
    public class AdomdCommand : IDisposable
    {
        public AdomdCommand()
        {
        }

        public AdomdCommand(string commandText)
        {
            CommandText = commandText;
        }

        public AdomdCommand(string commandText, AdomdConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public AdomdConnection Connection { get; set; }

        private XmlNode Root()
        {
            if (Connection == null) throw new InvalidOperationException("The command has no connection.");
            XmlDocument reply = Connection.Execute(CommandText);
            return reply.SelectSingleNode("/s:Envelope/s:Body/x:ExecuteResponse/x:return/*", AdomdConnection.Namespaces(reply));
        }

        /// <summary>Runs the statement and parses the MDDataSet reply into a CellSet.</summary>
        public CellSet ExecuteCellSet()
        {
            return new CellSet(Connection, (XmlElement)Root());
        }

        /// <summary>Runs the statement and returns a reader over the reply's root element.</summary>
        public XmlReader ExecuteXmlReader()
        {
            return XmlReader.Create(new StringReader(Root().OuterXml));
        }

        public void Dispose()
        {
        }
    }
}
