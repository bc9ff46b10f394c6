/*
 * Kinds of change that can be applied to an MDX element, numbered in declaration order from
 * Unknown at 0 through ChangeMdx at 16.
 */
using System;

namespace Calrivex.Lib.Olap.Mdx.Transformations
{
    [Serializable]
    public enum MdxElementTransformationType
    {
        Unknown = 0,

        /// <summary>
        /// None is 1 and is a separate value from Unknown.
        /// </summary>
        None,

        RemoveDimension,

        AddElement,
        RemoveMember,
        IsolateMember,

        DrillDownLevel,
        DrillDownSet,
        DrillDownMember,

        DrillUpLevel,
        DrillUpSet,
        DrillUpMember,

        SwapAxes,

        PushToFilter,
        ChangeShowEmptyAxis,
        ChangeMdx,
    }
}
