/*
 * A GenericConfiguration subclass with no typed properties; any values it holds live only in the
 * inherited store.
 */
using Calrivex.Lib.Configuration;
using System.Xml.Serialization;

namespace Calrivex.Meta.Presentation
{
    public class LinkedParameters : GenericConfiguration
    {
        #region Constructors
        public LinkedParameters() {}
        #endregion
    }
}
