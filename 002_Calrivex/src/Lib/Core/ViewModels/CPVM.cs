/*
 * Keeps a set of watched objects, each wrapped in ObjectInfo for display, in a collection shared
 * with an ObjectBrowserViewModel created alongside it. The collection raises change notifications
 * on the thread of the first handler that belongs to a WPF dispatcher, so additions from worker
 * threads can reach bound UI.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Threading;
namespace Calrivex.Lib.Core.ViewModels
{
    public class CPVM
    {

        private ObjectBrowserViewModel documentViewModel;

        private readonly ObservableCollectionEx<ObjectInfo> monitoredObjects;


        public CPVM()
        {

            monitoredObjects = new ObservableCollectionEx<ObjectInfo>();
            documentViewModel = new ObjectBrowserViewModel(monitoredObjects);
        }

        public ObjectBrowserViewModel DocumentViewModel
        {
            get { return documentViewModel; }
        }

        public bool AddMonitoredObject(object o)
        {
            // Each wrapper is compared with the raw object through ObjectInfo.Equals, which
            // forwards to the wrapped source, so adding the same object twice returns false.
            if (((IEnumerable<object>)monitoredObjects).Contains(o)) return false;
            ObjectInfo objectInfo = new ObjectInfo(o);
            monitoredObjects.Add(objectInfo);
            return true;
        }


    }

    public class ObjectInfo
    {
        /// <summary>
        /// Dynamic, so Caption is bound at runtime; a source without a Caption member throws when
        /// the caption is read.
        /// </summary>
        private dynamic source;
        public ObjectInfo(object o)
        {
            source = o;
        }

        public string Caption
        {
            get
            {
                // Example: Caption "Sales" on a Cube whose hash code is 42 gives "Sales
                // (Cube#42)".
                return string.Format("{0} ({1}#{2})", source.Caption, source.GetType().Name, source.GetHashCode());
            }
        }

        public override int GetHashCode()
        {
            return source.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            return source.Equals(obj);
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public override event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler eh = CollectionChanged;
            if (eh != null)
            {
                // Only the first dispatcher found is used, and all handlers then run on that
                // dispatcher's thread.
                Dispatcher dispatcher =
                    (from NotifyCollectionChangedEventHandler nh in eh.GetInvocationList()
                     let dpo = nh.Target as DispatcherObject
                     where dpo != null
                     select dpo.Dispatcher).FirstOrDefault();

                if (dispatcher != null && dispatcher.CheckAccess() == false)
                {
                    // Invoke blocks the calling thread until the re-entered call has run every
                    // handler on the dispatcher thread at DataBind priority.
                    dispatcher.Invoke(DispatcherPriority.DataBind, (Action)(() => OnCollectionChanged(e)));
                }
                else
                {
                    foreach (NotifyCollectionChangedEventHandler nh in eh.GetInvocationList())
                        nh.Invoke(this, e);
                }
            }
        }
    }



}
