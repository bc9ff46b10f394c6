/*
 * Holds a measure's identity, grouping, expressions and data sources, and decides whether it can
 * be used for planning. Equality, hashing and the string form rest on Id alone, so instances
 * sharing an Id match in sets and dictionaries whatever their other fields hold.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Scenario
{
    public class MeasureInfo
    {
        public string Id;
        public string Name;

        public string MeasureGroupId;
        public string MeasureGroup;

        public string DisplayFolder;

        public string Expression;
        public string ScenarioFormula;

        public bool HasColumnBinding = false;
        public List<MeasureDataSource> Sources = new List<MeasureDataSource>();

        /// <summary>
        /// True only when HasColumnBinding is set and every source's IsValid is true; a bound
        /// measure with an empty Sources list counts as valid.
        /// </summary>
        public bool ValidForPlanning
        {
            get
            {
                if (!this.HasColumnBinding) return false;

                foreach (MeasureDataSource source in Sources)
                {
                    if (!source.IsValid) return false;
                }

                return true;
            }
        }

        #region Object Overrides

        public override bool Equals(object obj)
        {
            if (null == obj ) return false;
            if (!(obj is MeasureInfo)) return false;
            // A null Id makes the instance unequal to everything, itself included.
            if (this.Id == null) return false;
            MeasureInfo info = (MeasureInfo)obj;

            return this.Id.Equals(info.Id);
        }

        public override int GetHashCode()
        {
            if (this.Id == null) return String.Empty.GetHashCode();
            return this.Id.GetHashCode();
        }

        public override string ToString()
        {
            return this.Id;
        }

        #endregion
    }
}
