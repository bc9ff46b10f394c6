using System;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// A KPI of the cube. It is listed among the measures: once as its definition and once for
    /// each of its value, goal, status, trend and weight members (Type tells which).
    /// </summary>
    [Serializable]
    public class KeyPerformanceIndicator : Measure
    {
        private string code;

        public string Value;
        public string Goal;
        public string Status;
        public string Trend;
        public string Weight;
        public string StatusGraphic;
        public string TrendGraphic;
        public string CurrentTimeMember;
        public string ParentKeyPerformanceIndicatorName;
        public string Annotations;
        public int Scope;
        public IndicatorTypeEnum Type = IndicatorTypeEnum.Unknown;

        public KeyPerformanceIndicator()
        {
        }

        public KeyPerformanceIndicator(string uniqueName, string name, string caption)
            : base(uniqueName, name, caption)
        {
        }

        /// <summary>
        /// The MDX that selects the KPI's parts; kept apart from the unique name, which is what the
        /// base Code returns.
        /// </summary>
        public override string Code
        {
            get { return code ?? UniqueName; }
            set { code = value; }
        }
    }
}
