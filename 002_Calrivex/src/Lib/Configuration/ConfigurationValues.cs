/*
 * A serializable dictionary of configuration values keyed by name, with a default constructor and
 * a serialization constructor passed through to the base dictionary.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Configuration
{
    [Serializable]
    public class ConfigurationValues : Dictionary<string, object>
    {
        public ConfigurationValues()
        {
        }

        // This constructor is needed for serialization
        public ConfigurationValues(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {

        }

    }
}
