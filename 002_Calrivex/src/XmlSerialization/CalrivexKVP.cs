/*
 * Holds one string key and one object value, both readable and writable through properties.
 */
using System;

namespace Calrivex.XmlSerialization
{
    [Serializable]
    public class CalrivexKVP
    {
        private string key; private object val;

        /// <summary>
        /// Lets a serializer create an empty pair and fill it through the setters.
        /// </summary>
        public CalrivexKVP() { }

        public CalrivexKVP(string k, object val)
        {
            this.Key = k; this.Value = val;
        }

        public string Key { get { return key; } set { key = value; } }
        public object Value { get { return val; } set { val = value; } }
    }
}
