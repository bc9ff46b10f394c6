/*
 * Where a document lives, given as a location type and a path string, with user, password and
 * domain fields.
 */
using System;
using System.Xml.Serialization;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Core
{
    public interface IDocumentInformation
    {
        LocationTypeEnum LocationType { get; set; }
        String Location { get; set; }
        String User { get; set; }
        String Password { get; set; }
        String Domain { get; set; }
    }
}
