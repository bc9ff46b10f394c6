/*
 * Loads an XML for Analysis multidimensional result, collects any server error messages it
 * carries, and converts it with an embedded XSLT stylesheet into a C1FlexGrid layout written to
 * GridDefinition. The constructor compiles the stylesheet once, and each Load call replaces the
 * XML document and then runs initDoc, which rebuilds Errors before running the transform. The
 * remaining members read from the same loaded document through the shared namespace manager, so
 * they only give results after a Load. GetMeasuresAxis should run before GetMeasures, because
 * GetMeasures builds its query from the axis name that GetMeasuresAxis caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using Calrivex.Lib.Olap.Structure;
namespace Calrivex.Lib.Olap
{
    public class XmlaDocument : IDisposable
    {
        /// <summary>
        /// Compiled once in the constructor from the embedded stylesheet and reused by every
        /// initDoc call.
        /// </summary>
        XslCompiledTransform TransformationDocument;
        private XmlDocument doc;
        /// <summary>
        /// Maps the xa prefix to the multidimensional dataset namespace and xe to the exception
        /// namespace. Every XPath in this class, including those passed to Select and SelectFirst,
        /// must use these prefixes, because the result elements live in those namespaces and
        /// unprefixed names would not match.
        /// </summary>
        public XmlNamespaceManager Namespace;
        /// <summary>
        /// Receives the grid definition produced by the transform; Dispose closes it and sets it to
        /// null.
        /// </summary>
        public MemoryStream GridDefinition;

        /// <summary>
        /// Cached name of the axis holding the Measures hierarchy, filled lazily by
        /// GetMeasuresAxis.
        /// </summary>
        private string measuresAxis;
        /// <summary>
        /// Cache that maps measure unique names to captions; GetMeasures refills it only while it
        /// is empty.
        /// </summary>
        private Dictionary<string, string> measures;

        /// <summary>
        /// Rebuilt on each load, so it stays null until the first Load.
        /// </summary>
        private List<string> errors;
        /// <summary>
        /// Set when GetMeasuresAxis finds no Measures hierarchy and falls back to the slicer axis.
        /// </summary>
        internal bool fakFlag = false;
        public XmlaDocument()
        {
            doc = new XmlDocument();
            Namespace = new XmlNamespaceManager(doc.NameTable);
            Namespace.AddNamespace("xa", "urn:schemas-microsoft-com:xml-analysis:mddataset");
            Namespace.AddNamespace("xe", "urn:schemas-microsoft-com:xml-analysis:exception");
            measuresAxis = null;
            measures = new Dictionary<string, string>();

            GridDefinition = new MemoryStream();
            // The stylesheet handles several special cases. With no tuples and no cells the grid
            // is empty. Axis0 tuples with cells but no Axis1 tuples give one data row. Axis1
            // tuples without cells and without Axis0 tuples give one data row per tuple and no
            // fixed rows. When both axes have tuples but there are no cells, the Axis1 tuple count
            // is added to the row total. Cell values typed xsd decimal, double, float, int or
            // short are tagged System.Decimal, dateTime is tagged System.DateTime, and anything
            // else is tagged System.String.
            TransformationDocument = new XslCompiledTransform();
            // The stylesheet gives the grid one frozen left column per Axis1 hierarchy and one
            // fixed top row per Axis0 hierarchy; each Axis0 tuple adds a data column and each
            // Axis1 tuple adds a data row. A cell ordinal maps to row floor(ordinal div dataCols)
            // and column ordinal mod dataCols, both shifted by the fixed counts. For example, with
            // 3 Axis0 tuples, 2 fixed rows and 1 frozen column, ordinal 7 lands at row 2+2=4,
            // column 1+1=2. Header cells keep the hierarchy, level name, level number, unique name
            // and caption in UserData, joined by a fixed separator.
            string Transformation = @"<?xml version=""1.0"" encoding=""utf-16""?>
<xsl:stylesheet
  xmlns:xsl=""http://www.w3.org/1999/XSL/Transform""
  xmlns:msxsl=""urn:schemas-microsoft-com:xslt""
  xmlns:xa=""urn:schemas-microsoft-com:xml-analysis:mddataset""
  xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""
version=""1.0"">
  <xsl:output method=""xml"" indent=""yes"" />


  <xsl:variable name=""varPropertiesInCols"" select=""//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name = 'Axis1']/xa:HierarchyInfo/*[starts-with(name(), '_')]"" />
  <xsl:variable name=""varPropertiesInRows"" select=""//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name = 'Axis0']/xa:HierarchyInfo/*[starts-with(name(), '_')]"" />

  <xsl:variable name=""varAxis0Touples"" select=""count(//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple)"" />
  <xsl:variable name=""varAxis1Touples"" select=""count(//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple)"" />
  <xsl:variable name=""varHasAxis0"" select=""count(//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple) > 0"" />
  <xsl:variable name=""varHasAxis1"" select=""count(//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple) > 0"" />
  <xsl:variable name=""varHasData"" select=""count(//xa:CellData/xa:Cell) > 0"" />
  <xsl:variable name=""varLastOrdinal"" select=""//xa:CellData/xa:Cell[last()]/@CellOrdinal"" />

  
  <xsl:variable name=""varDataCols"" select=""count(//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple)"" />
  <xsl:variable name=""varDataRows"">
    <xsl:choose>
      <xsl:when test=""$varAxis0Touples = 0 and $varAxis1Touples = 0 and $varHasData = false()"">0</xsl:when>
      <xsl:when test=""$varHasAxis0 = true() and $varHasAxis1 = false() and $varHasData = true()"">1</xsl:when>
      <xsl:when test=""$varAxis0Touples = 0 and $varHasAxis1 = true() and $varHasData = false()""><xsl:value-of select=""$varAxis1Touples"" /></xsl:when>
      <xsl:when test=""$varHasData = false()"">0</xsl:when>
      <xsl:otherwise><xsl:value-of select=""count(//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple)"" /></xsl:otherwise>
    </xsl:choose>
  </xsl:variable>

  <xsl:variable name=""varFixedCols"">
    <xsl:choose>
      <xsl:when test=""$varAxis0Touples > 0 and $varDataRows = 0 and $varAxis1Touples > 0 and $varHasData = false()""><xsl:value-of select=""count(//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name='Axis1']/xa:HierarchyInfo)"" /></xsl:when>
      <xsl:when test=""$varAxis0Touples = 0 and $varAxis1Touples = 0 and $varHasData = false()"">0</xsl:when>
      <xsl:when test=""$varDataRows = 0 and $varDataCols &gt; 0"">0</xsl:when>
      <xsl:otherwise>
        <xsl:value-of select=""count(//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name='Axis1']/xa:HierarchyInfo)"" />
      </xsl:otherwise>
    </xsl:choose>


  </xsl:variable> 
  <xsl:variable name=""varFixedRows"">
    <xsl:choose>
      <xsl:when test=""$varAxis0Touples = 0 and $varAxis1Touples = 0 and $varHasData = false()"">0</xsl:when>
      <xsl:when test=""$varHasAxis0 = true() and $varHasAxis1 = false() and $varHasData = true()"">
        <xsl:value-of select=""count(//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name='Axis0']/xa:HierarchyInfo)"" />
      </xsl:when>
      <xsl:when test=""$varHasAxis0 = true() and $varHasAxis1 = false() and $varHasData = false()"">
        <xsl:value-of select=""count(//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name='Axis0']/xa:HierarchyInfo)"" />
      </xsl:when>
      <xsl:when test=""$varAxis0Touples = 0 and $varHasAxis1 = true() and $varHasData = false()"">0</xsl:when>
      <xsl:otherwise>
        <xsl:value-of select=""count(//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name='Axis0']/xa:HierarchyInfo)"" />
      </xsl:otherwise>
    </xsl:choose>
  </xsl:variable>
  
  <xsl:variable name=""varAxis1RowsCount_ToAdd"">
    <xsl:choose>
        <xsl:when test=""$varDataRows = 0 and $varAxis1Touples > 0 and $varHasData = false()""><xsl:value-of select=""$varAxis1Touples"" /></xsl:when>
        <xsl:otherwise>0</xsl:otherwise>
    </xsl:choose>
  </xsl:variable>
  
  <xsl:variable name=""varTotalCols"" select=""$varFixedCols + $varDataCols"" />
  <xsl:variable name=""varTotalRows"" select=""$varFixedRows + $varDataRows + $varAxis1RowsCount_ToAdd""/>

  <xsl:variable name=""varTotalCells"" select=""count(//xa:CellData/xa:Cell)""/>

 
  <!-- Root -->
  <xsl:template match=""/"">
    <C1FlexGrid version=""*"">
      <Control>
        <VisualStyle>Office2007Blue</VisualStyle>
        <AllowMerging>FixedOnly</AllowMerging>
        <AllowFiltering>False</AllowFiltering>
        <ScrollBars>Both</ScrollBars>
        <BackColor>White</BackColor>
        <ForeColor>Black</ForeColor>
        <BorderStyle>None</BorderStyle>
        
    varHasAxis0=<xsl:value-of select=""$varHasAxis0"" />,            
    varAxis0Touples=<xsl:value-of select=""$varAxis0Touples"" />,
    varFixedCols=<xsl:value-of select=""$varFixedCols"" />,

    varHasAxis1=<xsl:value-of select=""$varHasAxis1"" />,
    varAxis1Touples=<xsl:value-of select=""$varAxis1Touples"" />,
    varFixedRows=<xsl:value-of select=""$varFixedRows"" />,
            
    varHasData=<xsl:value-of select=""$varHasData"" />,
    varDataRows=<xsl:value-of select=""$varDataRows"" />,
    varDataCols=<xsl:value-of select=""$varDataCols"" />,

    varLastOrdinal=<xsl:value-of select=""$varLastOrdinal"" />,
            
    varTotalRows=<xsl:value-of select=""$varTotalRows"" />
    varTotalCols=<xsl:value-of select=""$varTotalCols"" />

    varAxis1RowsCount_ToAdd=<xsl:value-of select=""$varAxis1RowsCount_ToAdd"" />

      </Control>
      <ColumnInfo>
        <Count><xsl:value-of select=""$varTotalCols""/></Count>
        <Fixed>0</Fixed>
        <Frozen><xsl:value-of select=""$varFixedCols""/></Frozen>
        <DefaultSize>145</DefaultSize>
      </ColumnInfo>
      <xsl:call-template name=""Columns""/>
      <RowInfo>

        <Count><xsl:value-of select=""$varTotalRows"" /></Count>
        <Fixed><xsl:value-of select=""$varFixedRows"" /></Fixed>
        <Frozen>0</Frozen>
      </RowInfo>
      <xsl:call-template name=""Rows""/>
      <Cells>
        <xsl:apply-templates select=""//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple"" />
        <xsl:apply-templates select=""//xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple"" />
        <xsl:apply-templates select=""//xa:CellData"" />
      </Cells>

    </C1FlexGrid>
  </xsl:template>

  <xsl:template name=""Columns"">
    <xsl:choose>
      <xsl:when test=""$varAxis0Touples = 0 and $varAxis1Touples = 0 and $varHasData = false()"">
        <Columns />        
      </xsl:when>
      <xsl:otherwise>
        <Columns>

        <xsl:for-each select=""//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo[@name='Axis1']/xa:HierarchyInfo"">
            <Column>
              <xsl:attribute name=""index"">
                <xsl:value-of select=""position()-1"" />
              </xsl:attribute>
              <Name>Column_<xsl:value-of select=""position()-1"" /></Name>
              <AllowMerging>True</AllowMerging>
            </Column>
          </xsl:for-each>



        <xsl:for-each select=""//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple"">
            <Column>
              <xsl:attribute name=""index"">
                <xsl:value-of select=""position()-1 + $varFixedCols"" />
              </xsl:attribute>
              <Name>Column_<xsl:value-of select=""position()-1 + $varFixedCols"" /></Name>
              <AllowMerging>True</AllowMerging>
            </Column>
        </xsl:for-each>



          
        </Columns>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
 
  <xsl:template name=""fixed_row"">
    <xsl:param name=""i"" select=""0""/>
    <Row>
      <xsl:attribute name=""index"">
        <xsl:value-of select=""$i"" />
      </xsl:attribute>
      <AllowMerging>True</AllowMerging>
    </Row>

    <xsl:if test=""$i &lt; $varFixedRows"">
      <xsl:call-template name=""fixed_row"">
        <xsl:with-param name=""i"">
          <xsl:value-of select=""$i+1""/>
        </xsl:with-param>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <xsl:template name=""Rows"">
    <Rows>

    </Rows>
  </xsl:template>

  <!-- data -->

  <xsl:template match=""xa:CellData"">
    <xsl:choose>
      <xsl:when test=""$varTotalCells > 0"">
        <xsl:apply-templates select=""xa:Cell"" />
      </xsl:when>
    </xsl:choose>
  </xsl:template>

  <xsl:template match=""xa:Cell"">
    <xsl:variable name=""varRow"" select=""floor(@CellOrdinal div $varDataCols)"" />
    <xsl:variable name=""varCol"" select=""@CellOrdinal mod $varDataCols"" />
    <Cell>
      <xsl:attribute name=""index"">
        <xsl:choose>
          <xsl:when test=""$varDataCols=0"">0</xsl:when>
          <xsl:otherwise>
            <xsl:value-of select=""$varFixedRows + $varRow"" />
          </xsl:otherwise>
        </xsl:choose>,<xsl:choose>
          <xsl:when test=""$varDataCols=0"">0</xsl:when>
          <xsl:otherwise>
            <xsl:value-of select=""$varFixedCols + $varCol"" />
          </xsl:otherwise>
        </xsl:choose>
      </xsl:attribute>
      <Data>
        <xsl:attribute name=""type"">
          <xsl:choose>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:dateTime'"">System.DateTime</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:decimal'"">System.Decimal</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:double'"">System.Decimal</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:float'"">System.Decimal</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:int'"">System.Decimal</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:short'"">System.Decimal</xsl:when>
            <xsl:otherwise>System.String</xsl:otherwise>
          </xsl:choose>
        </xsl:attribute>
        <xsl:value-of select=""xa:Value""/>
      </Data>

      <UserData>
        <xsl:attribute name=""type"">
          <xsl:choose>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:dateTime'"">System.DateTime</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:decimal'"">System.Decimal</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:double'"">System.Decimal</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:float'"">System.Decimal</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:int'"">System.Decimal</xsl:when>
            <xsl:when test=""xa:Value/@xsi:type = 'xsd:short'"">System.Decimal</xsl:when>
            <xsl:otherwise>System.String</xsl:otherwise>
          </xsl:choose>
        </xsl:attribute>
        <xsl:value-of select=""xa:Value""/>
      </UserData>
    </Cell>
  </xsl:template>


  <!-- column and row headers -->

  <!-- COLUMN HEADERS -->
  <xsl:template match=""//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple"">
    <xsl:call-template name=""Axis0Tuples"">
      <xsl:with-param name=""varColumnNumber"" select=""$varFixedCols + (position()-1)"" />
    </xsl:call-template>
  </xsl:template>

  <xsl:template name=""Axis0Tuples"">
    <xsl:param name=""varColumnNumber"">0</xsl:param>

    <xsl:for-each select=""xa:Member"">
      <Cell>
        <xsl:attribute name=""index"">
          <xsl:value-of select=""position()-1"" />,<xsl:value-of select=""$varColumnNumber"" />
        </xsl:attribute>
        <Data>
          <xsl:value-of select=""xa:Caption""/>
        </Data>
        <UserData>
          <xsl:value-of select=""@Hierarchy""/>|:-)$<xsl:value-of select=""xa:LName""/>|:-)$<xsl:value-of select=""xa:LNum""/>|:-)$<xsl:value-of select=""xa:UName""/>|:-)$<xsl:value-of select=""xa:Caption""/>
        </UserData>
      </Cell>
    </xsl:for-each>

  </xsl:template>


  <!-- ROW HEADERS -->
  <xsl:template match=""xa:Axes/xa:Axis[@name='Axis1']/xa:Tuples/xa:Tuple"">
    <xsl:call-template name=""Axis1Tuples"">
      <xsl:with-param name=""varRowNumber"" select=""$varFixedRows + (position()-1)"" />
    </xsl:call-template>
  </xsl:template>

  <xsl:template name=""Axis1Tuples"">
    <xsl:param name=""varRowNumber"">0</xsl:param>

    <xsl:for-each select=""xa:Member"">
      <Cell>
        <xsl:attribute name=""index"">
          <xsl:value-of select=""$varRowNumber"" />,<xsl:value-of select=""position()-1"" />
        </xsl:attribute>
        <Data>
          <xsl:value-of select=""xa:Caption""/>
        </Data>
        <UserData>
          <xsl:value-of select=""@Hierarchy""/>|:-)$<xsl:value-of select=""xa:LName""/>|:-)$<xsl:value-of select=""xa:LNum""/>|:-)$<xsl:value-of select=""xa:UName""/>|:-)$<xsl:value-of select=""xa:Caption""/>
        </UserData>
      </Cell>
    </xsl:for-each>

  </xsl:template>


</xsl:stylesheet>
";
            // The text is encoded as UTF-16, matching the encoding named in the stylesheet's XML
            // declaration, so the reader can parse the bytes.
            byte[] asciiStringBytes = System.Text.Encoding.Unicode.GetBytes(Transformation);
            MemoryStream sm = new MemoryStream(asciiStringBytes);

            // Load compiles the stylesheet, so a syntax error in the embedded text surfaces here
            // as an exception from the constructor.
            TransformationDocument.Load(new System.Xml.XmlTextReader(sm));
    
            // The stream is only needed while compiling, so it is closed once Load returns.
            sm.Close();
            sm.Dispose();
            asciiStringBytes = null;
        }

        /// <summary>
        /// Closes the grid stream, clears the document content, disposes the query structure and
        /// drops the references. Failures from Close or Dispose on the stream are swallowed so
        /// cleanup continues. Afterwards Load and the query methods would dereference a null
        /// document, so the instance cannot be reused.
        /// </summary>
        public void Dispose() {
            if (GridDefinition != null) {
                try { GridDefinition.Close(); } catch {}
                try { GridDefinition.Dispose(); } catch {}
            }
            doc.InnerXml = "<xml></xml>";
            if (structure != null)
                structure.Dispose();
            
            TransformationDocument = null;
            GridDefinition = null;
            doc = null;
        }
        /// <summary>
        /// Created with each instance and disposed in Dispose; the setter replaces it without
        /// disposing the previous one.
        /// </summary>
        QueryStructure structure = new QueryStructure();
        public QueryStructure Structure {
            get { return structure; }
            set { structure = value; }
        }
        /// <summary>
        /// Parses the XML text into the shared document, replacing any earlier content; initDoc
        /// then produces the errors and the grid definition.
        /// </summary>
        public void Load(string xml)
        {
            doc.LoadXml(xml);
            initDoc();
        }
        /// <summary>
        /// Same as the string overload, but reads the document from an XmlReader.
        /// </summary>
        public void Load(XmlReader r)
        {
            doc.Load(r);
            initDoc();
        }
        /// <summary>
        /// Runs after every load. It first gathers server error messages into Errors, then
        /// transforms the document into GridDefinition. A failure in either phase is rethrown with
        /// a message naming that phase and the original exception as the inner exception.
        /// </summary>
        private void initDoc()
        {
            // parse results for possible error messages
            
            try 
            {
                errors = new List<string>();
                XmlNodeList Messages = doc.SelectNodes("//xe:Messages", Namespace);
                foreach(XmlNode Message in Messages)
                {
                    XmlNodeList Error = Message.SelectNodes("//xe:Error", Namespace);
                    foreach(XmlNode E in Error)
                    {
                        // Each error becomes one entry made of ErrorCode, Source and Description
                        // lines, plus an optional Location line.
                        string error = string.Empty;
                        // This block throws if the ErrorCode, Source or Description attribute is
                        // missing, or if a Start or End element has a Line but no Column. The
                        // exception goes to RENDARA.DispatchException, and the text built so far
                        // is still added, so Errors can hold partial entries.
                        try
                        {
                            error = error + "ErrorCode: " + E.Attributes["ErrorCode"].Value + "\r\n";
                            error = error + "Source: " + E.Attributes["Source"].Value + "\r\n";
                            error = error + "Description: " + E.Attributes["Description"].Value + "\r\n";
                            XmlNode Location = E["Location"];
                            if (Location != null)
                            {
                                error += "Location:";
                                if (Location["Start"] != null)
                                {
                                    if (Location["Start"]["Line"] != null)
                                    {
                                        error = error + " start line " + Location["Start"]["Line"].InnerXml;
                                        error = error + ", start column " + Location["Start"]["Column"].InnerXml;
                                    }
                                }
                                if (Location["End"] != null)
                                {
                                    if (Location["End"]["Line"] != null)
                                    {
                                        error = error + ", end line " + Location["End"]["Line"].InnerXml;
                                        error = error + ", end column " + Location["End"]["Column"].InnerXml;
                                    }
                                }
                                error += "\r\n";
                            }
                        }
                        catch (Exception ex)
                        {
                            RENDARA.DispatchException(ex, true);
                        }
                        errors.Add(error);
                    }
                }
            }
            catch (Exception E)
            {
                throw new Exception("XDOC: exception while parsing server response for errors.", E);
            }
            // transform document to C1FlexGrid
            try
            {
                // The grid XML is written into GridDefinition at the stream's current position.
                // The stream is not rewound here, so a reader has to seek to its start.
                TransformationDocument.Transform(doc, null, GridDefinition);
            }
            catch (Exception E)
            {
                throw new Exception("XDOC: XmlaDocument transfotrmation to C1FlexGrid failed.", E);                
            }
        }
        /// <summary>
        /// row and col are zero-based data coordinates that exclude the grid's fixed header rows
        /// and columns. The Axis0 tuple count is queried again on every call. For example, with 3
        /// Axis0 tuples, row 2 and col 1 give ordinal 7.
        /// </summary>
        public string GetValueFormated(int row, int col)
        {
            // The ordinal is row times the number of Axis0 tuples plus column. Returns null when
            // no formatted value exists.
            XmlNode xn = doc.SelectSingleNode("//xa:CellData/xa:Cell[@CellOrdinal='" + (row * doc.SelectNodes("//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple", Namespace).Count + col).ToString() + "']/xa:FmtValue", Namespace);
            return (xn != null) ? xn.InnerText : null;
        }
        /// <summary>
        /// Uses the same ordinal as GetValueFormated but reads xa:Value and returns its text as a
        /// string, not a typed value. When no cell carries that ordinal, xn is null and the
        /// InnerText access throws a NullReferenceException.
        /// </summary>
        public object GetValue(int row, int col)
        {
            XmlNode xn = doc.SelectSingleNode("//xa:CellData/xa:Cell[@CellOrdinal='" + (row * doc.SelectNodes("//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple", Namespace).Count + col).ToString() + "']/xa:Value", Namespace);
            return  xn.InnerText;
        }
        /// <summary>
        /// Runs any XPath against the loaded document with the xa and xe prefixes available.
        /// </summary>
        public XmlNodeList Select(string xp)
        {
            return doc.SelectNodes(xp, Namespace);
        }
        public XmlNode SelectFirst(string xp)
        {
            return doc.SelectSingleNode(xp, Namespace);
        }
        public void Save(string filename)
        {
            doc.Save(filename);
        }
        /// <summary>
        /// Searches for a HierarchyInfo named '[Measures]', then for one named 'Measures', and
        /// caches the name of its parent AxisInfo, for example 'Axis0'. With no match it caches
        /// 'SlicerAxis' and sets fakFlag. Because the cache is then non-null, later calls return it
        /// without searching again, even after a new Load.
        /// </summary>
        public string GetMeasuresAxis() {
            if (measuresAxis == null)
            {
                XmlNode XN = doc.SelectSingleNode("//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo/xa:HierarchyInfo[@name='[Measures]']", Namespace);
                if (XN == null)
                    XN = doc.SelectSingleNode("//xa:OlapInfo/xa:AxesInfo/xa:AxisInfo/xa:HierarchyInfo[@name='Measures']", Namespace);
                if (XN != null)
                    measuresAxis = XN.ParentNode.Attributes["name"].Value;
            }
            if (measuresAxis == null)
            {
                measuresAxis = "SlicerAxis";
                fakFlag = true;
            }
            return measuresAxis;
        }
        /// <summary>
        /// Builds a map from each measure member's UName to its Caption from the tuples of the
        /// cached measures axis, trying the '[Measures]' hierarchy name before 'Measures'. It
        /// relies on measuresAxis having been set by GetMeasuresAxis. For duplicate unique names
        /// the first caption is kept. Once filled, the map is returned unchanged on later calls; an
        /// empty result is queried again on every call.
        /// </summary>
        public Dictionary<string, string> GetMeasures()
        {
            if (measures.Count < 1)
            {
                XmlNodeList XNL = doc.SelectNodes("//xa:Axes/xa:Axis[@name='" + measuresAxis + "']/xa:Tuples/xa:Tuple/xa:Member[@Hierarchy='[Measures]']", Namespace);
                if (XNL.Count == 0)
                    XNL = doc.SelectNodes("//xa:Axes/xa:Axis[@name='" + measuresAxis + "']/xa:Tuples/xa:Tuple/xa:Member[@Hierarchy='Measures']", Namespace);

                string u_name;
                string caption;
                foreach (XmlNode xn in XNL) {
                    u_name = xn["UName"].InnerText;
                    if (measures.ContainsKey(u_name))
                        continue;

                    caption = xn["Caption"].InnerText;
                    measures.Add(u_name, caption);
                }
            }
            return measures;
        }
        /// <summary>
        /// Null until the first Load; afterwards it holds one string per xe:Error found, which can
        /// be empty if reading its first attribute failed.
        /// </summary>
        public List<string> Errors {
            get {
                return errors;
            }
        }
    }

}
