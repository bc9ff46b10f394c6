using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// Definira ono što je uvijek svojstveno listama u aplikaciji.
    /// </summary>
    public interface ILista : ITypedList, IEnumerable
    {
    }

    /// <summary>
    /// Definira generički tip liste, time ona implementira sve navedene metode i za jednoelementne liste
    /// </summary>
    /// <typeparam name="T">Definiše koji se element navodi preko njega.</typeparam>
    public interface ILista<T> : ILista
    {
        /// <summary>
        /// In Lista, lookup is by the item's "Oznaka" property, and the setter appends when nothing
        /// matches.
        /// </summary>
        T this[string oznaka] { get; set; }
        /// <summary>
        /// Lookup by identifier. Read only.
        /// </summary>
        T this[IPID id] { get; }

        /// <summary>
        /// Indexer for IList<T>..
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        T this[int index] { get; set; }
    }
}
