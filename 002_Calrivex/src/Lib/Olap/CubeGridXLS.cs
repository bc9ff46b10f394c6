/*
 * Holds an XSLT 1.0 stylesheet as a string constant. The stylesheet turns a multidimensional query
 * result in the XML for Analysis mddataset namespace into an XML description of a grid. It counts
 * the tuples on Axis0 and Axis1 and the cells under CellData, and derives header (fixed) and data
 * row and column counts from those counts. It then writes the column and row totals and emits one
 * Cell element for each axis member and each data cell, addressed by a "row,col" index. Axis0
 * tuples become column headers, Axis1 tuples become row headers, and data cells are placed by
 * their CellOrdinal.
 */
using System;

namespace Calrivex.Lib.Olap
{
  /// <summary>
  /// The stylesheet's sizing variables decide every index it writes. DataCols is the number of
  /// Axis0 tuples, plus one when both axes are empty but cells exist, so a lone value still gets a
  /// column. DataRows is the number of Axis1 tuples, except that it is 0 when there is no data, and
  /// 1 for a lone value or for an Axis0-only result with data. FixedCols counts Axis1 hierarchies
  /// and FixedRows counts Axis0 hierarchies, and either can be 0 in some empty cases. Example: 3
  /// Axis0 tuples, 2 Axis1 tuples, 1 Axis0 and 2 Axis1 hierarchies, with data, give DataCols 3,
  /// DataRows 2, FixedCols 2, FixedRows 1, so a grid of 5 columns by 3 rows.
  /// </summary>
  public sealed class CubeGridXLS
  {
    /// <summary>
    /// A data cell goes to row FixedRows + floor(CellOrdinal div DataCols) and column FixedCols +
    /// (CellOrdinal mod DataCols), or to 0,0 when DataCols is 0. In the example above, ordinal 4
    /// lands at 2,3. Axis0 tuple n (1-based) fills column FixedCols + n - 1, with its members going
    /// down from row 0. Axis1 tuple n fills row FixedRows + n - 1, with its members going right
    /// from column 0. Header UserData joins hierarchy, level name, level number, unique name and
    /// caption with a fixed separator. Data cells are typed System.DateTime for xsd:dateTime,
    /// System.Decimal for the listed numeric types, and System.String otherwise.
    /// </summary>
    public const string Basic = @"<?xml version=""1.0"" encoding=""utf-16""?>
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

  
  <xsl:variable name=""varDataCols"" select=""count(//xa:Axes/xa:Axis[@name='Axis0']/xa:Tuples/xa:Tuple) + number($varAxis0Touples = 0 and $varAxis1Touples = 0 and $varHasData)"" />
  <xsl:variable name=""varDataRows"">
    <xsl:choose>
      <xsl:when test=""$varAxis0Touples = 0 and $varAxis1Touples = 0 and $varHasData = false()"">0</xsl:when>
      <xsl:when test=""$varAxis0Touples = 0 and $varAxis1Touples = 0 and $varHasData = true()"">1</xsl:when>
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
  }
}
