// Stand-in for GMap.NET.ObjectModel.ObservableCollectionThreadSafe: an observable collection
// that tells a control listening on it about changes on the control's own thread.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GMap.NET.ObjectModel
{
    public class ObservableCollectionThreadSafe<T> : ObservableCollection<T>
    {
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler handlers = CollectionChanged;
            if (handlers == null)
                return;
            using (BlockReentrancy())
            {
                foreach (NotifyCollectionChangedEventHandler handler in handlers.GetInvocationList())
                {
                    ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;
                    if (target != null && target.InvokeRequired)
                        target.Invoke(handler, new object[] { this, e });
                    else
                        handler(this, e);
                }
            }
        }
    }
}
