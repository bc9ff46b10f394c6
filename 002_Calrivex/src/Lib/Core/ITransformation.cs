/*
 * Executable transformation that can be reset or applied to a target, with an Active flag, an
 * Order value, a settable Target and a read-only effect kind.
 */
using System;
using System.Xml.Serialization;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.Core
{
    public interface ITransformation : IExecuteProvider
    {
        void Reset();
        void Apply(Object target);
        Boolean Active { get; set; }
        TransformationEffectTypeEnum AffectsDisplayedData { get; }
        int Order { get; set; }

        Object Target { get; set; }
    }
}
