/*
 * Exposes a settable ElementiObjekta value under the name Elementi.
 */
namespace Calrivex.Lib.Objects
{
    public interface IElementi
    {
        ElementiObjekta Elementi { get; set; }
    }
}
