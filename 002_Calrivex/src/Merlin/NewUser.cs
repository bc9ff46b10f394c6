/*
 * Declares an empty internal class that holds no data and has no behaviour.
 */
namespace Calrivex.Merlin
{
    class NewUser
    {
    }
}
