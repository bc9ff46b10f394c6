/*
 * Identifiable object that also exposes a settable OID under the name ID.
 */
using System.Xml.Serialization;
using Calrivex.Lib.Core;
using Calrivex.Meta;

namespace Calrivex.Lib.Objects
{
    public interface IOsnovniObjekt : IOID
    {
        OID ID { get; set; }
    }
}
