/*
 * List of layout elements that is also a sub-particle, with a maximum count and an orientation.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Layout
{    
    public interface ILayoutElements : IList<ILayoutElement>, ISubParticle
    {        
        int MaxCount { get; set; }
        
        LayoutOrientationEnum Direction{ get; set; }
    }
}
