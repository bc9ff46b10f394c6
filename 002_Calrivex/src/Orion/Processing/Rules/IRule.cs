using Calrivex.Lib.Core;
using Calrivex.Lib.CustomTypeDescriptor;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Query.Atrebut;
using Calrivex.Util.Reflection.Plugins;
using Calrivex.Util;

using System.Xml.Serialization;
using Calrivex.Bo.Implementation;
using Calrivex.Configuration;
using Calrivex.Core;
using Calrivex.Lib.BinaryData;
using Calrivex.Lib.Collection;
using Calrivex.Lib.Comparison;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Data;
using Calrivex.Lib.Math;
using Calrivex.Lib.Text;
using Calrivex.Lib.Txn;
using Calrivex.Orion.Objects.Atribut;
using Calrivex.Orion.Query.Metapodatak;
using Calrivex.Orion.Query.Object;
using Calrivex.Orion.Objects.Data;
using Calrivex.Orion.Objects.Objekt;
using Calrivex.Orion.Objects.Shema;
using Calrivex.Orion.Query.Parameter;
using Calrivex.Orion.Query.Sqo;
using Calrivex.Orion.Query.Visitor;
using Calrivex.Orion.Relationship;
using Calrivex.Util.Reflection;
using Calrivex.Util.Xsd;

namespace Calrivex.Orion.Processing.Rules {
    /// <summary>
    /// Condition has the same type T as the data the rule processes; Execute() with no input
    /// returns a string.
    /// </summary>
    public interface IRule<T> {
        T Execute(T input);
        T Condition { get; set; }
        string Execute();
    }
}
