/*
 * Internal contract for a keyed configuration that keeps its settings in a string-to-object
 * dictionary, with typed reads, writes, copying and saving to a string.
 */
using System.Collections.Generic;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
	internal interface ITableConfiguration
	{
        string Key { get; set; }
        bool Proba { get; set; }
        Dictionary<string, object> ConfigurationValues { get; set; }
        T GetValue<T>(string key);
        void SetValue(string key, object value);
        void CopyValues(Dictionary<string, object> destination);
        string SaveToString();
	}
}
