/*
 * Keeps a process-wide clipboard as one static list of copied objects, oldest first, so the last
 * match is treated as the most recent. Copy stores a clone, not the caller's instance, and can
 * first drop earlier items of the same runtime type. Lookups match the exact runtime type, not
 * base types or interfaces. Clone sends reports through DocumentFactory.CloneReport and every
 * other value through a DataContractSerializer write-and-read round trip. GetItemOfType sends a
 * report through Clone again before returning it, while other types come back as the stored
 * instance.
 */
using Calrivex.Lib.Factory;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;


namespace Calrivex.Lib
{
    public static class CalrivexClipboard
    {
        /// <summary>
        /// Shared static state; any code can also read or change this list directly.
        /// </summary>
        public static List<object> Items = new List<object>();

        public static object GetLastItem()
        {
            if (CalrivexClipboard.Items.Count == 0)
            {
                return null;
            }
            return CalrivexClipboard.Items.Last();
        }

        public static List<object> GetItemsOfType(Type type = null)
        {
            if (type == null)
            {
                // With no type the live list itself is returned, not a copy, so changes to it
                // change the clipboard.
                return CalrivexClipboard.Items;
            }
            // A derived-type instance does not match its base type here, because the comparison is
            // GetType() equality.
            List<object> myList = CalrivexClipboard.Items.Where(x => x.GetType() == type).ToList();
            return myList; ;
        }


        public static object GetItemOfType(Type type = null)
        {
            object returnValue;

            if (CalrivexClipboard.Items.Count == 0) return null;

            if (type == null)
            {
                return CalrivexClipboard.Items.Last();
            }

            // Returns null when items exist but none has this exact type.
            returnValue = CalrivexClipboard.Items.Where(x => x.GetType() == type).LastOrDefault();

            // Only reports are cloned on the way out; every other type is handed back as the
            // instance held in Items.
            if (returnValue is Calrivex.Lib.CP3.Report)
                return Clone(returnValue);
            else
                return returnValue;
        }


        public static List<object> GetItemsOfTypes(List<Type> types)
        {

            // An item is kept when its exact type appears anywhere in types; results keep the
            // order of Items.
            List<object> myList = CalrivexClipboard.Items.Where(x => types.Any(y => y == x.GetType())).ToList();
            return myList;

        }

        public static void Copy(object o, bool overWriteSameTypes = false)
        {
            if (overWriteSameTypes)
            {
                // For example, copying a second report with overWriteSameTypes set leaves exactly
                // one report, the newest copy.
                CalrivexClipboard.Items.RemoveAll(x => x.GetType() == o.GetType());
            }
            // Items stay in the order they were copied, so Last() is the most recent item.
            CalrivexClipboard.Items.Add(Clone(o));
        }


        public static void Clear(Type type = null)
        {
            if (type == null)
            {
                CalrivexClipboard.Items.Clear();
                return;
            }
            CalrivexClipboard.Items.RemoveAll(x => x.GetType() == type);
        }

        public static void Clear(List<Type> types)
        {
            CalrivexClipboard.Items.RemoveAll(x => types.Any(y => y == x.GetType()));
        }

        public static void Remove(Object o)
        {
            // Contains and Remove both use Equals, and Remove takes out only the first equal item.
            if (CalrivexClipboard.Items.Contains(o))
                CalrivexClipboard.Items.Remove(o);
        }


        public static T Clone<T>(T source)
        {

            // Reports skip the serializability check and the serializer entirely.
            if (source is Calrivex.Lib.CP3.Report)
            {
                return (T)(object)DocumentFactory.CloneReport((object)source as Calrivex.Lib.CP3.Report, false);
            }
            else
            {
                // The check uses the static type T, not the runtime type of source, and runs
                // before the null test.
                if (!typeof(T).IsSerializable)
                {
                    throw new ArgumentException("The type must be serializable.");
                }

                // Don't serialize a null object, simply return the default for that object
                if (Object.ReferenceEquals(source, null))
                {
                    return default(T);
                }

                // The serializer is built from the runtime type, so a value passed as object still
                // round-trips as its real type.
                DataContractSerializer serializer = new DataContractSerializer(source.GetType());
                Stream stream = new MemoryStream();

                using (stream)
                {
                    serializer.WriteObject(stream, source);
                    // The stream must be rewound to its start after writing, or ReadObject would
                    // begin at the end and find no data.
                    stream.Seek(0, SeekOrigin.Begin);
                    return (T)serializer.ReadObject(stream);
                }
            }
            
        }
    }
}
