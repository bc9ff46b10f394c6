/*
 * An ordered list of presentation elements whose Default is the first element, or null when the
 * list is empty.
 */
using System.Collections.Generic;

namespace Calrivex.Meta.Presentation
{

    public class PresentationElements : List<IPresentationElement>,Meta.Presentation.IPresentationElements
    {
        public IPresentationElement Default
        {
            get
            {
                return (Count > 0) ? this[0] : null;
            }
        }
    }
}
