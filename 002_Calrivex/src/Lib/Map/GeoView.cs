/*
 * Base view holding a settable OLAP table that derived map views inherit.
 */
using Calrivex.Lib.Olap;
using Microsoft.AnalysisServices.AdomdClient;

namespace Calrivex.Lib.Map
{
    public class GeoView
    {
        public Calrivex.Lib.Olap.Data.OlapTable ViewTable { get; set; }
    }
}
