/*
 * A serializable dictionary of string keys to string values, adding no members.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// All behavior is inherited from Dictionary, so Add throws on a duplicate key.
    /// </summary>
    [Serializable]
    public class UserControlPanels : Dictionary<string, string>
    {
    }
}
