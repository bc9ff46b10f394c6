/*
 * Exposes a settable DocumentLocation for a document.
 */
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{
    public interface IDocumentLocationProvider
    {
        DocumentLocation Location { get; set; }
    }
}
