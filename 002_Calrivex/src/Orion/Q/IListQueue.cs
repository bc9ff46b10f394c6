/*
 * Queue whose Dequeue can also take an item by IPID or IOID; Enqueue returns a bool.
 */
using Calrivex.Lib.Core;

namespace Calrivex.Orion.Q {
    public interface IListQueue<T> {
        void Clear();
        int Count { get; }
        T Dequeue();
        T Dequeue(IPID id);
        T Dequeue(IOID id);
        bool Enqueue(T p);
    }
}
