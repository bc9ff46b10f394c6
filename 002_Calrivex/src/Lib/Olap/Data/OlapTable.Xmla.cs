using Calrivex.Lib.Factory;

namespace Calrivex.Lib.Olap.Data
{
    public partial class OlapTable
    {
        /// <summary>
        /// Builds the table from an XMLA (mddataset) result whose Structure describes its axes;
        /// null when the conversion fails.
        /// </summary>
        public static OlapTable FromXmla(XmlaDocument xmla, int extraRows, int extraColumns)
        {
            return new OlapTableFactory(xmla, extraRows, extraColumns).GetOlapTable();
        }
    }
}
