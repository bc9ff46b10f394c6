using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// Osnva listu koja može imati property programabilan svojom logikom getValue.
    /// </summary>
    [System.Serializable]
    public class Lista<T> : System.ComponentModel.BindingList<T>, ILista<T>, IParticleList<T>, IOID
    {
        /// <summary>
        /// Kept out of serialization. The constructor fills it from the browsable properties of T.
        /// </summary>
        [NonSerialized]
        private PropertyDescriptorCollection properties;

        /// <summary>
        /// Rebuilds the cache when it is missing or empty, then looks a property up by name. Returns null when
        /// T has no browsable property of that name.
        /// </summary>
        private PropertyDescriptor GetPropertyDescriptionSafe(string propName)
        {
            if (properties == null || properties.Count == 0)
                this.InitProps();
            return properties[propName];
        }

        /// <summary>
        /// Sort properties with the reflection.
        /// This gives us a list of all those properties that we can call for identification (name, id, ...).
        /// </summary>
        private void InitProps()
        {
            // Only properties that count as browsable are kept, sorted by name. Properties with no
            // Browsable attribute also count, since the default is true. A property looked up by
            // name, such as "Oznaka", must pass this filter.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(T), new Attribute[] { new BrowsableAttribute(true) });
            properties = pdc.Sort();
        }

        // IOID
        private IPID id = PID.NewPID();

        /// <summary>
        /// Function properties list.
        /// </summary>
        public Lista()
        {
            // The descriptor cache is built once per instance, here.
            this.InitProps();
        }

        /// <summary>
        /// Copies the remaining items of the enumerator. Each must be castable to T, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public Lista(IEnumerator e)
            : this()
        {
            while (e.MoveNext())
                base.Add((T)e.Current);
        }

        /// <summary>
        /// The foreach casts every element to T, so all elements must be T or derived from it.
        /// </summary>
        public Lista(IList elementi)
            : this()
        {
            // Straight nasty, but that does the trick.. Mapping existing items.
            foreach (T item in elementi)
                base.Add(item);
        }

        #region IOID Members

        /// <summary>
        /// Each new list gets a fresh PID from the field initializer. The setter replaces it.
        /// </summary>
        public IPID Identification
        {
            get { return this.id; }
            set { this.id = value; }
        }

        #endregion

        /// <summary>
        /// Membership here is by identifier through GetByOID, not by the item reference.
        /// </summary>
        public bool Contains(IPID o)
        {
            return GetByOID(o) != null;
        }

        /// <summary>
        /// Indexed list property
        /// </summary>
        public T this[string oznaka]
        {
            // Finds the first item whose "Oznaka" property equals the key. Returns default(T) when
            // none matches.
            get
            {
                T o = default(T);
                PropertyDescriptor prop = GetPropertyDescriptionSafe("Oznaka");
                int i = this.FindCore(prop, oznaka);
                if (i > -1)
                    o = this[i];
                return o;
            }
            // Replaces the first item whose "Oznaka" equals the key, or appends value when nothing
            // matches. The key is not written into value.
            set
            {
                PropertyDescriptor prop = GetPropertyDescriptionSafe("Oznaka");
                int index = this.FindCore(prop, oznaka);
                if (index < 0)
                    this.Add(value);
                else
                    this[FindCore(prop, oznaka)] = value;
            }
        }

        /// <summary>
        /// Indexed list property
        /// </summary>
        public T this[IPID id]
        {
            get { return this.GetByOID(id); }
        }

        /// <summary>
        /// Linear search in list order that returns the first matching index, or -1. The item's
        /// property value is the receiver of Equals, so it must not be null. The key must be the
        /// same type as the value: an int property never equals the string "5".
        /// </summary>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            for (int i = 0; i != this.Count; ++i)
            {
                if (prop.GetValue(this[i]).Equals(key))
                    return i;
            }
            return -1;
        }

        #region ITypedList Members

        /// <summary>
        /// Daje link na metode koje služe za identifikaciju "njene" vrste kolection-a.
        /// Ovako pomoću reflection-a imamo zajednički način za označavanje i dohvat elemenata i lista.
        /// </summary>
        /// <param name="listAccessors">kod...</param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            PropertyDescriptorCollection retPropertyCollection = null;
            // With no accessors, returns the cached browsable properties of T. Otherwise only the
            // first accessor's property type is described.
            if (null == listAccessors)
            {
                retPropertyCollection = properties;
            }
            else
            {
                retPropertyCollection = ListaHelpers.GetListItemProperties(listAccessors[0].PropertyType);
            }
            return retPropertyCollection;
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            // The element type name, e.g. "Parametar" for Lista<Parametar>.
            return typeof(T).Name;
        }

        /// <summary>
        /// Return the i.e. WaterLayer if that layer is in the Liste.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public T GetByOID(IPID id)
        {
            // Every item must implement IOsnovniObjekt, or the foreach cast throws. The first
            // match wins, and default(T) is returned when nothing matches.
            foreach (IOsnovniObjekt o in this)
                if (o.ID == id)
                    return (T)o;
            return default(T);
        }

        /// <summary>
        /// Remove e.g. WaterLayer from Liste
        /// </summary>
        /// <param name="id"></param>
        public void Remove(IPID id)
        {
            // When no item has this id, element is default(T). Collection<T>.Remove then finds
            // nothing to remove, unless the list holds such a value.
            T element = GetByOID(id);

            this.Remove(element);
        }

        public void AddRange(IEnumerable e)
        {
            AddRange(e.GetEnumerator());
        }

        public void AddRange(IEnumerator e)
        {
            // Casts each item to T. Every base.Add raises its own ListChanged event.
            while (e.MoveNext())
                base.Add((T)e.Current);
        }

        /// <summary>
        /// Vrati sve elemnte danog tipa object.
        /// </summary>
        /// <typeparam name="Tip"></typeparam>
        /// <returns></returns>
        public IEnumerable Get<Tip>()
        {
            // Uses "is", so subtypes of Tip are included. The result is a new list, not a view.
            List<object> l = new List<object>();
            foreach (T t in this)
            {
                Object o = t;
                if (o is Tip)
                    l.Add(o);
            }
            return l;
        }

        /// <summary>
        /// Sve elemnte danog tipa pretrazubje rekurzivno.
        /// </summary>
        /// <param name="Tip"></param>
        /// <returns></returns>
        public IEnumerable GetRecursive(Type Tip)
        {
            // Matches the exact runtime type only, so subclasses of Tip are not included. Descends
            // into nested lists and into the Elementi of IElementi items. An item is added before
            // its children, and a matching nested list is both added and searched.
            Lista<IOsnovniObjekt> l = new Lista<IOsnovniObjekt>();
            foreach (IOsnovniObjekt o in this)
            {
                if (o.GetType() == Tip)
                    l.Add(o);
                if (o is ILista)
                {
                    l.AddRange(GetRecursive(Tip, (ILista)o));
                }
                else if (o is IElementi)
                {
                    l.AddRange(GetRecursive(Tip, (ILista)((IElementi)o).Elementi));
                }
            }
            return l;
        }

        private Lista<IOsnovniObjekt> GetRecursive(Type Tip, ILista l)
        {
            Lista<IOsnovniObjekt> l1 = new Lista<IOsnovniObjekt>();
            foreach (IOsnovniObjekt o in l)
            {
                if (o.GetType() == Tip)
                    l1.Add(o);
                if (o is ILista)
                {
                    l1.AddRange(GetRecursive(Tip, (ILista)o));
                }
                else if (o is IElementi)
                {
                    l1.AddRange(GetRecursive(Tip, (ILista)((IElementi)o).Elementi));
                }
            }
            return l1;
        }

        /// <summary>
        /// Uses "is", so derived types and interface implementations of Tip match. Nested items are
        /// read as object here and need not be IOsnovniObjekt.
        /// </summary>
        public IEnumerable GetRecursive<Tip>()
        {
            Lista<Tip> l = new Lista<Tip>();
            foreach (T to in this)
            {
                Object o = to;
                if (o is Tip)
                    l.Add((Tip)o);

                if (o is ILista)
                {
                    l.AddRange(GetRecursive<Tip>((ILista)o));
                }
                else if (o is IElementi)
                {
                    l.AddRange(GetRecursive<Tip>((ILista)((IElementi)o).Elementi));
                }
            }
            return l;
        }

        /// <summary>
        /// Same walk for one nested list. The result is merged into the caller's list.
        /// </summary>
        private Lista<Tip> GetRecursive<Tip>(ILista l)
        {
            Lista<Tip> l1 = new Lista<Tip>();
            foreach (object o in l)
            {
                if (o is Tip)
                    l1.Add((Tip)o);
                if (o is ILista)
                {
                    l1.AddRange(GetRecursive<Tip>((ILista)o));
                }
                else if (o is IElementi)
                {
                    l1.AddRange(GetRecursive<Tip>((ILista)((IElementi)o).Elementi));
                }
            }
            return l1;
        }

        /// <summary>
        /// Adds missing OID objects.
        /// </summary>
        /// <param name="e"></param>
        public void AddMissing(IEnumerator e)
        {
            // Skips items whose ID this list already holds. Every item must be IOsnovniObjekt and
            // castable to T.
            while (e.MoveNext())
            {
                IOsnovniObjekt o = (IOsnovniObjekt)e.Current;
                if (!this.Contains(o.ID))
                    base.Add((T)o);
            }
        }

        #endregion
    }
}
