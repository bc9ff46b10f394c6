using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Storage
{
    /// <summary>
    /// Holds a list of connections
    /// </summary>
    public interface IKonekcije : ILista<IKonekcija>
    {
        /// <summary>
        /// Removes all connections that have given name
        /// </summary>
        /// <param name="name">Name of connections to remove</param>
        void RemoveByName(string name);
    }
}
