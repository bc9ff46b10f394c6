using System.Collections.Generic;

namespace Calrivex.Meta.Presentation {
    /// <summary>
    /// The settings of one presentation element.
    /// </summary>
    public interface IPresentationSettings : IList<IPresentationSetting> {
    }
}
