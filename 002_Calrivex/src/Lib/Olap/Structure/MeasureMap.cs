using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// Measure unique name to the record of the grid rows and columns that hold the measure.
    /// </summary>
    [Serializable]
    public class MeasureMap : Dictionary<string, MeasureMapRecord>
    {
        public MeasureMap()
        {
        }

        protected MeasureMap(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
