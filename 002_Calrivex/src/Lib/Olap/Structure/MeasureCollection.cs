using System;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// The measures (and KPI entries) of a cube or query, keyed by unique name, together with the
    /// axis the measures were placed on.
    /// </summary>
    [Serializable]
    public class MeasureCollection : OlapCollection<Measure>
    {
        private MeasureLocationEnum measuresLocation = MeasureLocationEnum.Unknown;

        public MeasureCollection()
        {
        }

        public MeasureLocationEnum MeasuresLocation
        {
            get { return measuresLocation; }
            set { measuresLocation = value; }
        }
    }
}
