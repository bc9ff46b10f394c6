/*
 * Sorted list from integer keys to string lists, with MaxValue and MinValue fields seeded at -1
 * and 1E+28.
 */
using System.Collections.Generic;

namespace Calrivex.Lib.Olap.Structure
{
    public class MeasureMapRecord : SortedList<int, List<string>>
    {
        public decimal MaxValue;
        public decimal MinValue;

        public MeasureMapRecord()
        {
            MaxValue = -1;
            MinValue = 1E+28M;
        }
    }
}
