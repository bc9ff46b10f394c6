/*
 * Holds a measure's display name and unique name as a serializable value whose equality, operators
 * and hash code all depend on both names. Because Equals and GetHashCode agree, two instances with
 * the same names behave as the same key in hashed collections.
 */
using System;

using Calrivex.Lib.Olap;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.Configuration
{
  [Serializable]
  public class MeasureIdentity
  {
    private string measureName;
    private string uniqueMeasureName;

    public MeasureIdentity() { }
    public MeasureIdentity(string measureName, string uniqueMeasureName)
    {
      MeasureName = measureName;
      UniqueMeasureName = uniqueMeasureName;
    }

    public string MeasureName
    {
      get
      {
        return measureName;
      }
      set
      {
        measureName = value;
      }
    }
    public string UniqueMeasureName
    {
      get
      {
        return uniqueMeasureName;
      }
      set
      {
        uniqueMeasureName = value;
      }
    }

    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      if (obj.GetType() != GetType()) return false;

      var t = obj as MeasureIdentity;
      // Both names must match under ordinal string comparison, and two instances whose names are
      // both null are equal.
      return t.MeasureName == MeasureName
        && t.UniqueMeasureName == UniqueMeasureName;
    }

    public static bool operator ==(MeasureIdentity obj1, MeasureIdentity obj2)
    {
      if (ReferenceEquals(obj1, obj2)) return true;
      if (ReferenceEquals(obj1, null)) return false;
      return obj1.Equals(obj2);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // A null name hashes as 0. Multiplying the first hash by 397 before the XOR makes swapped
        // name pairs unlikely to collide, and unchecked lets the product wrap instead of throwing.
        return ((measureName != null ? measureName.GetHashCode() : 0) * 397)
          ^ (uniqueMeasureName != null ? uniqueMeasureName.GetHashCode() : 0);
      }
    }
    public static bool operator !=(MeasureIdentity obj1, MeasureIdentity obj2)
    {
      return !(obj1 == obj2);
    }
    public override string ToString()
    {
        // The text form is just the unique name, or an empty string when it is null.
        return String.Format("{0}", UniqueMeasureName);
    }
  }
}
