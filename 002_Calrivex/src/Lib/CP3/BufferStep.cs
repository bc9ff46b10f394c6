/*
 * Gives a buffered query step value equality, so two separately built steps compare equal when
 * their buffer type, simple MDX text, mode and generated MDX all match. Generated MDX structures
 * are compared by rendering each one through GeneratedMdx and comparing the resulting code text,
 * not the structure objects themselves.
 */
using System;

using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// One buffered query step. Steps are equal when buffer type, simple MDX text, mode and
    /// generated query all match. Serializable: a binary copy of the report (Poly.Clone) carries
    /// its steps.
    /// </summary>
    [Serializable]
    public class BufferStep
    {
        public string SimpleMdx;
        public MdxStructure GeneratedMdx;
        public BufferedChangeEnum BufferType = BufferedChangeEnum.Undefined;
        public VisualizationModeEnum Mode = VisualizationModeEnum.Unknown;

        public BufferStep()
        {
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // An exact type match is required, so an instance of a subclass never equals a base
            // BufferStep even when every field is the same.
            if (obj.GetType() != GetType()) return false;

            var bs = obj as BufferStep;
            // Generated MDX counts as equal only when both sides are null or both render to the
            // same code; one null and one set gives false.
            bool mdxEqual = false;

            if (bs.GeneratedMdx != null && GeneratedMdx != null)
                mdxEqual = IsGeneratedMdxEqual(bs.GeneratedMdx, GeneratedMdx);
            else if (bs.GeneratedMdx == null && GeneratedMdx == null)
                mdxEqual = true;

            return bs.BufferType == BufferType
                && bs.SimpleMdx == SimpleMdx
                && bs.Mode == Mode
                && mdxEqual;
        }

        private bool IsGeneratedMdxEqual(MdxStructure mdxStructure1, MdxStructure mdxStructure2)
        {
            // Each structure is rendered to MDX text, so two distinct structure objects that
            // produce identical code compare equal.
            GeneratedMdx gmdx1 = new GeneratedMdx(mdxStructure1);
            GeneratedMdx gmdx2 = new GeneratedMdx(mdxStructure2);
            return gmdx1.Code == gmdx2.Code;
        }

        public static bool operator ==(BufferStep obj1, BufferStep obj2)
        {
            // Both-null and same-instance cases return true here; a null left operand with a
            // non-null right gives false, and a null right operand reaches Equals, which returns
            // false.
            if (ReferenceEquals(obj1, obj2)) return true;
            if (ReferenceEquals(obj1, null)) return false;
            return obj1.Equals(obj2);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator !=(BufferStep obj1, BufferStep obj2)
        {
            return !(obj1 == obj2);
        }

        public override string ToString()
        {
            // The text form shows only the buffer type, for example Undefined for a newly
            // constructed step.
            return String.Format("{0}", BufferType);
        }
    }
}
