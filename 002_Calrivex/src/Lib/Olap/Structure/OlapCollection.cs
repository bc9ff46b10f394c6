/*
 * Keeps OLAP elements in order as two parallel lists, keys and values, where key i belongs to
 * value i; every member that changes one list changes the other at the same index. A key is the
 * element's UniqueName, or "hash_" plus its hash code when UniqueName is null. Keys need not be
 * unique, and lookups by key use the first match. Lookups by element (IndexOf, Remove(T), Replace
 * and the element indexer's setter) compare hash codes instead of keys. ExtendedProperties is a
 * separate configuration bag that travels with the collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.Olap.Structure
{
  /// <summary>
  /// OlapCollection je generic prikaz bilo kojeg reduciranog skupa olap elemenata (denormalizovanog zapisa)
  /// koji se pojavljuje u bilo kom olap dizajner modelu. Ovdje je definisano nekoliko osnovnih funkcionalnosti 
  /// nad tim kolekcijama, a konkretne implementacije se prave u svakoj aplikaciji posebno jer je za to nužno
  /// raspolagati sa objektnom hijerarhijom podataka u aplikaciji. 
  /// </summary>
  [Serializable]
  public class OlapCollection<T> : Particle,
    IOlapCollection<T> where T : IOlapElement
  {
    /// <summary>
    /// MdxStructure stores each axis's name and select_non_empty flag in this bag.
    /// </summary>
    private IGenericConfiguration extendedProperties = new GenericConfiguration();
    private IList<String> keys = new List<String>();
    private    IList<T> values = new List<T>();

    #region Constructor/Destructor

    public OlapCollection()
      : base()
    {
    }
    #endregion

    #region Properties

    public IGenericConfiguration ExtendedProperties
    {
      get { return extendedProperties; }
      set { extendedProperties = value; }
    }
    /// <summary>
    /// The setter replaces only the value, so the key at that index stays as it was even if the new
    /// element has a different UniqueName.
    /// </summary>
    public T this[int ix]
    {
      get
      {
        return values.ElementAt(ix);
      }
      set
      {
        values[ix]=value;
      }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// An element with UniqueName "[Product].[Bikes]" gets that as its key; one with a null
    /// UniqueName and hash code 42 gets "hash_42".
    /// </summary>
    private string GetKey(T element)
    {
      return element.UniqueName == null ? "hash_" + element.GetHashCode() : element.UniqueName; 
    }

    public void Add(T element)
    {
      Add(GetKey(element), element);
    }
    
    /// <summary>
    /// Creates the element through Activator.CreateInstance, so T needs a public parameterless
    /// constructor. The given text becomes the element's caption, name and unique name.
    /// </summary>
    public void Add(string uniqueName)
    {
      T newElement = Activator.CreateInstance<T>();
      String label=uniqueName;
      newElement.Caption = label;
      String name = label;
      newElement.Name = name;
      newElement.UniqueName = uniqueName;

      Add(uniqueName, newElement);
    }
    public void Add(string uniqueName, string name, string caption)
    {
      T newElement = Activator.CreateInstance<T>();
      newElement.UniqueName = uniqueName;
      newElement.Name = name;
      newElement.Caption = caption;
      Add(uniqueName, newElement);
    }
    /// <summary>
    /// Lists each element's hierarchy once, in the order first seen. Duplicates are detected with
    /// List.Contains, that is, by the hierarchy's Equals.
    /// </summary>
    public List<Hierarchy> Hierarchies
    {
      get 
      {
        List<Hierarchy> listOfHierarchies = new List<Hierarchy>();
        foreach (T item in this.Values)
        {
          IOlapElement myIOE = (IOlapElement)item;
          if (!listOfHierarchies.Contains(myIOE.Hierarchy))
            listOfHierarchies.Add(myIOE.Hierarchy);
        }
        return listOfHierarchies;
      }
    }

    #region ICode Members

    public string Code
    {
      get { throw new NotImplementedException(); }
    }

    #endregion
    #region IDictionary<String,T> Members

    public IList<string> Keys
    {
      get { return this.keys; }
    }
    public IList<T> Values
    {
      get { return this.values; }
    }

    /// <summary>
    /// Does not check for duplicates: adding the same key twice gives two entries, and key lookups
    /// return the first.
    /// </summary>
    public void Add(string key, T value)
    {
      values.Add(value);
      keys.Add(key);
    }

    public bool ContainsKey(string key)
    {
      return keys.Contains(key);
    }

    /// <summary>
    /// Gathers matching indices from last to first, so removing them in that descending order
    /// leaves the indices still to be removed valid. Returns true even when no key matched, and
    /// throws if any entry with the key remains.
    /// </summary>
    public bool Remove(string key)
    {
      List<int> toRemove = new List<int>();
      int n=this.keys.Count;
      for (;n >0; n--)
      {
        if (this.keys[n-1] == key)
          toRemove.Add(n-1);
      }
      foreach (int i in toRemove)
      {
        n = i;
        values.RemoveAt(n);
        keys.RemoveAt(n);
      }

      if (this.ContainsKey(key))
        throw new Exception("Error in OlapCollection: Remove didn't remove all '"
          + key + "'.");

      return true;
    }

    /// <summary>
    /// Returns the value at the first matching key, or default(T) with false when the key is
    /// absent.
    /// </summary>
    public bool TryGetValue(string key, out T value)
    {
      if (keys.Contains(key))
      {
        value=values[keys.IndexOf(key)];
        return true;
      } else {
        value=default(T);
        return false;
      }
    }

    private int IX(string key)
    {
      return keys.IndexOf(key);
    }

    /// <summary>
    /// An absent key gives IndexOf -1, and List indexing then throws ArgumentOutOfRangeException.
    /// The setter replaces the value and leaves the key unchanged.
    /// </summary>
    public T this[string key]
    {
      get
      {
        return values[IX(key)];
      }
      set
      {
        values[IX(key)]=value;
      }
    }

    #endregion

    #region ICollection<KeyValuePair<T,String>> Members

    public void Add(KeyValuePair<string, T> item)
    {
      values.Add(item.Value);
      keys.Add(item.Key);
    }

    public void Clear()
    {
      values.Clear();
      keys.Clear();
    }

    /// <summary>
    /// Checks that the key and the value are each present somewhere; they do not have to sit at the
    /// same index.
    /// </summary>
    public bool Contains(KeyValuePair<string, T> item)
    {
      bool res1 = keys.Contains(item.Key);
      bool res2 = values.Contains(item.Value); 
      return ((res1)?res2:false);
    }

    public int Count
    {
      get { return values.Count; }
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

    public bool Remove(KeyValuePair<string, T> item)
    {
      Remove(item.Key);
      return true;
    }

    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return new OlapCollectionEnumerator<T>(this);
    }
    #endregion

    #region ICollection Members

    public bool IsSynchronized
    {
      get { return true; }
    }

    public object SyncRoot
    {
      get { return this; }
    }

   #endregion

    #region IList<T> Members

    public int IndexOf(T item)
    {
      return IndexByHash(item);
    }

    /// <summary>
    /// Inserts the key and the value at the same index, so the two lists stay aligned.
    /// </summary>
    public void Insert(int index, T item)
    {
      string key = GetKey(item);
      keys.Insert(index, key);
      values.Insert(index, item);
    }

    public void RemoveAt(int index)
    {
      keys.RemoveAt(index);
      values.RemoveAt(index);
    }
    
    /// <summary>
    /// Requires both the element, by its Equals, and its computed key to be present, each anywhere
    /// in its list.
    /// </summary>
    public bool Contains(T item)
    {
      string key = this.GetKey(item);
      return values.Contains(item) && keys.Contains(key);
    }

    /// <summary>
    /// Copies only the values; the keys are not copied.
    /// </summary>
    public void CopyTo(T[] array, int arrayIndex)
    {
      values.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// The item must be present by hash code; otherwise the index is -1 and RemoveAt throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public bool Remove(T item)
    {
      int ix = IndexByHash(item);
      
      values.RemoveAt(ix);
      keys.RemoveAt(ix);
      return true;
    }

    System.Collections.Generic.IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
      return new OlapCollectionEnumerator<T>(this);
    }

    #endregion

    /// <summary>
    /// Adds each element through Add(T), so keys are computed again here rather than taken from the
    /// source collection.
    /// </summary>
    public void AddRange(IOlapCollection<T> elements)
    {
      foreach (T oe in elements)
        this.Add(oe);
    }
    /// <summary>
    /// The getter finds the element by its key, while the setter finds it by hash code through
    /// Replace.
    /// </summary>
    public T this[T element]
    {
      get
      {
        return this[GetKey(element)];
      }
      set
      {
        Replace(element, value);
      }
    }

    /// <summary>
    /// Keeps the replacement at the same position and computes its key from the replacement itself,
    /// not from the old element.
    /// </summary>
    public void Replace(T oe, T replacement)
    {
      int Ix = IndexByHash(oe);
      this.values.RemoveAt(Ix);
      this.keys.RemoveAt(Ix);
      this.values.Insert(Ix, replacement);
      this.keys.Insert(Ix, GetKey(replacement));
    }
   
    /// <summary>
    /// Returns the index of the first value whose hash code equals the given element's, or -1 if
    /// there is none. Two different elements with equal hash codes cannot be told apart here.
    /// </summary>
    public int IndexByHash(T oe)
    {
      int res = -1;
      int hc = oe.GetHashCode();
      for (int i = 0; i < values.Count; i++)
      {
        if (values[i].GetHashCode() == hc)
        {
          res = i;
          break;
        }
      }
      return res;
    }
    #endregion
  }
}
