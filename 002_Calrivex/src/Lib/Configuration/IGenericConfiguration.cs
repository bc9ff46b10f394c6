/*
 * Contract for a keyed configuration store. Values are read typed, with or without a default, and
 * can be written, removed, or copied into a dictionary or another configuration. Bulk changes go
 * between BeginInit and EndInit.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Configuration
{
  public interface IGenericConfiguration : IParticle, ISubParticle, IOID, IPropertyChangedEventProvider, ISupportInitialize
  {
    object this[string key] { get; set; }
    ConfigurationValues Values { get; set; }

    T GetValue<T>(string key);
    T GetValue<T>(string key, T defaultValue);
    void SetValue(string key, object value);
    void CopyValues(Dictionary<string, object> destination);
    void CopyValues(IGenericConfiguration cfg);

    void Remove(string key);

    void BeginInit();
    void EndInit();
  }
}
