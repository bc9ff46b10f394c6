/*
 * Named layout element with a size, a flag for whether that size is in percents, and nested
 * elements.
 */
using System.Windows.Forms;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Layout
{    
    public interface ILayoutElement : ISubParticle
    {        
        string Name { get; set; }
        int Size { get; set; }
        bool Percents { get; set; }

        ILayoutElements Elements { get; set; }   
    }
}
