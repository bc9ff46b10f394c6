/*
 * Serializable OLAP element adding an integer PropertyType to the base identity fields.
 */
using System;

namespace Calrivex.Lib.Olap.Structure
{
    [Serializable]
    public class OlapElementProperty : BaseOlapElement
    {
        public Int32 PropertyType;
        

        public OlapElementProperty()
        {
        }

        /// <summary>
        /// Assigns the base fields directly rather than chaining to a base constructor.
        /// </summary>
        public OlapElementProperty(string uniqueName, string name, string caption)
        {
            UniqueName = uniqueName;
            Name = name;
            Caption = caption;
        }
    }
}
