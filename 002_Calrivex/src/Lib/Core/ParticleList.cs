using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// A bindable list that is itself a particle. Items are found by their Key (this[string]) or by
    /// their Identification (this[IPID], GetByOID); items that are not ISubParticle or IOID are
    /// skipped by those lookups.
    /// </summary>
    [Serializable]
    public class ParticleList<T> : BindingList<T>, IParticleList<T>, IParticle
    {
        public ParticleList()
        {
        }

        #region IOID Members

        protected IPID id = PID.NewPID();
        public virtual IPID Identification
        {
            get { return id; }
            set { id = value; }
        }

        #endregion

        #region ISubParticle Members

        protected string key;
        public virtual string Key
        {
            get { return key; }
            set { key = value; }
        }

        protected string caption;
        public virtual string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        protected string description;
        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }

        #endregion

        #region IPropertyChangedEventProvider Members

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IParticleList<T> Members

        /// <summary>
        /// Membership by identity: true when an item's Identification equals o.
        /// </summary>
        public bool Contains(IPID o)
        {
            return GetByOID(o) != null;
        }

        /// <summary>
        /// The first item whose Identification equals id, or default(T).
        /// </summary>
        public T GetByOID(IPID id)
        {
            if (id == null) return default(T);
            foreach (T item in this)
            {
                IOID o = item as IOID;
                if (o != null && id.Equals(o.Identification))
                    return item;
            }
            return default(T);
        }

        public T this[IPID id]
        {
            get { return GetByOID(id); }
        }

        /// <summary>
        /// The first item whose Key equals key, or default(T).
        /// </summary>
        public T this[string key]
        {
            get
            {
                foreach (T item in this)
                {
                    ISubParticle p = item as ISubParticle;
                    if (p != null && p.Key == key)
                        return item;
                }
                return default(T);
            }
        }

        /// <summary>
        /// Casts each remaining item of the enumerator to T and appends it.
        /// </summary>
        public void AddRange(IEnumerator e)
        {
            while (e.MoveNext())
                Add((T)e.Current);
        }

        /// <summary>
        /// The items that are Tip, in list order, as a new list.
        /// </summary>
        public IEnumerable Get<Tip>()
        {
            List<object> l = new List<object>();
            foreach (T t in this)
            {
                object o = t;
                if (o is Tip)
                    l.Add(o);
            }
            return l;
        }

        /// <summary>
        /// The items that are instances of Tip, descending into items that are lists themselves.
        /// An item is added before its children.
        /// </summary>
        public IEnumerable GetRecursive(Type Tip)
        {
            List<object> l = new List<object>();
            GetRecursive(Tip, this, l);
            return l;
        }

        private static void GetRecursive(Type Tip, IEnumerable list, List<object> result)
        {
            foreach (object o in list)
            {
                if (Tip.IsInstanceOfType(o))
                    result.Add(o);
                if (o is IParticleList)
                    GetRecursive(Tip, (IEnumerable)o, result);
            }
        }

        #endregion

        #region ITypedList Members

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            if (listAccessors == null || listAccessors.Length == 0)
                return TypeDescriptor.GetProperties(typeof(T), new Attribute[] { new BrowsableAttribute(true) });
            return ListaHelpers.GetListItemProperties(listAccessors[0].PropertyType);
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(T).Name;
        }

        #endregion
    }
}
