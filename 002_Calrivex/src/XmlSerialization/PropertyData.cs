/*
 * Pairs a Type with a property name, and both can be replaced after construction through their
 * setters.
 */
using System;

namespace Calrivex.XmlSerialization
{
    public class PropertyData
    {
        private Type propertyClass;
        private string propertyName;

        /// <summary>
        /// Stores both arguments as given, with no check for null or an empty name.
        /// </summary>
        public PropertyData(Type pc, string pn)
        {
            this.propertyClass = pc;
            this.propertyName = pn;
        }

        public Type PropertyClass
        {
            get { return propertyClass; }
            set { propertyClass = value; }
        }

        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }
    }

}
