/*
 * Declares an empty internal class with no fields or methods in the compatibility namespace.
 */
namespace Calrivex.Lib.Compatibility
{
    class Translator
    {
    }
}
