/*
 * Holds named configuration values in a ConfigurationValues dictionary and raises a
 * property-changed notification for each write. Typed reads, writes and copies lock on the
 * dictionary. Reads return a default for a missing key, and writes add or replace.
 */
using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Configuration 
{
    [Serializable]
    public class GenericConfiguration : Particle, IGenericConfiguration
    {
        private ConfigurationValues values = new ConfigurationValues();        

        /// <summary>
        /// The getter reads the dictionary directly, so a missing key throws KeyNotFoundException
        /// instead of returning a default.
        /// </summary>
        public object this[string key] 
        {
            get { return values[key]; }
            set { SetValue(key, value); }
        }

        /// <summary>
        /// A missing key gives default(T); a stored value of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public T GetValue<T>(string key)
        {
            lock (values)
            {
                T result = default(T);
                if (values.ContainsKey(key))
                {
                    result = (T)(values[key]);
                }
                return result;   
            }
        }
        public T GetValue<T>(string key, T default_value)
        {
            lock (values)
            {
                T result = default_value;
                if (values.ContainsKey(key))
                {
                    result = (T)(values[key]);
                }
                return result;
            }
        }
 
 
        /// <summary>
        /// The notification carries the key and is raised while the lock is still held.
        /// </summary>
        public void SetValue(string key, object value) { 
            lock(values) {
                if (!values.ContainsKey(key)) values.Add(key, value);    
                else values[key] = value;
                OnPropertyChanged(key);
            }
        }

        /// <summary>
        /// Copies this object's values into cfg, not the reverse.
        /// </summary>
        public void CopyValues(IGenericConfiguration cfg)
        {
            CopyValues(cfg.Values);
        }
        
        /// <summary>
        /// Existing keys in destination are overwritten, and keys present only in destination are
        /// kept.
        /// </summary>
        public void CopyValues(System.Collections.Generic.Dictionary<string, object> destination) 
        {
            lock (values)
            {
                var valuesEnumerator = values.GetEnumerator();
                string key = string.Empty;
                object value = null;
                while (valuesEnumerator.MoveNext())
                {
                    key = valuesEnumerator.Current.Key;
                    value = valuesEnumerator.Current.Value;
                    if (destination.ContainsKey(key)) destination[key] = value;
                    else destination.Add(key, value);
                }
            }
        }

        public void Remove(string key)
        {
            values.Remove(key);
        }
        
        public ConfigurationValues Values
        {
            get
            {
                return this.values;
            }
            set
            {
                this.values = value;
            }
        }
        #region ISupportInitialize Members

        /// <summary>
        /// The start and end of initialization are signalled as property changes named BeginInit
        /// and EndInit.
        /// </summary>
        public void BeginInit()
        {
            base.OnPropertyChanged("BeginInit");
        }

        public void EndInit()
        {
            base.OnPropertyChanged("EndInit");
        }

        #endregion
    }
}
