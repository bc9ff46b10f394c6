/*
 * Declares an empty Keyword class whose only member is a parameterless constructor.
 */
namespace Calrivex.Lib.WinControls.Repository.Controls
{
    public class Keyword
    {
        public Keyword()
        {
        }
    }
}
