/*
 * Keeps an OlapElementType and a string-to-string dictionary, which starts empty and can be read
 * or replaced whole through the Elements property.
 */
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    public class OlapElements
    {
        private Dictionary<string, string> elements;
        private OlapElementType elementType;

        public OlapElements(OlapElementType elementType)
        {
            this.elementType = elementType;
            elements = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Elements
        {
            get { return elements; }
            set { elements = value; }
        }
    }
}
