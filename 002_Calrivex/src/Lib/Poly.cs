/*
 * Static helpers for reflection, serialization and object creation that other classes call
 * directly. Properties and fields are read and written by name or by a path of names, mostly
 * without throwing when a member is missing. Binary serialization round trips through
 * BinaryFormatter, with GenericDeserializationBinder on the default deserialization paths. Clone
 * and Serializiraj reuse that round trip as a deep copy, and the Copy methods pass every copied
 * value through it. Files are written either as binary or, for reports and dashboards, as a
 * translated AnalysisProject through Serializer, and objects can be created from a type name found
 * among the loaded assemblies.
 */
using System;
using System.Text;

// Serijalizacija
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Calrivex.Lib.Core;
using Calrivex.XmlSerialization;
using System.Reflection;
using System.Data;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Compatibility;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;




namespace Calrivex.Lib
{
	public sealed class Poly
	{
		#region Reflection

		/**
		 * Find all public and private fields and properties whose ownder is the type itself (i.e. overriden and hends are not considered) 
		 */
		public const BindingFlags BindingFilter = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/**
		 * Find all public and private fields and properties,  i.e. overriden and hends are considered as well. 
		 */
		public const BindingFlags BindingFilter2 = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Returns the Name property as a string, or null when there is none or it is not a string,
		/// since GetValue swallows the cast failure.
		/// </summary>
		public static string ObjectName(object o)
		{
			return GetValue<string>(o, "Name", null);
		}

		/// <summary>
		/// Walks every segment but the last, then reads the last. Example: ["Provider",
		/// "Connection"] reads o.Provider and then its Connection. A missing segment yields null,
		/// and the next lookup on that null throws.
		/// </summary>
		public static object GetPropertyValue(object o, string[] propertyPath)
		{
			object tmp = o;

			string prop = propertyPath[propertyPath.Length - 1];
			if (propertyPath.Length > 1)
			{
				for (int i = 0; i < propertyPath.Length - 1; i++)
					tmp = GetPropertyValue(tmp, propertyPath[i]);
			}

			tmp = GetPropertyValue(tmp, prop);

			return tmp;
		}

		/// <summary>
		/// Only public properties are seen, and a missing or write-only property gives null.
		/// </summary>
		public static object GetPropertyValue(object o, string property)
		{
			object value = null;

			if (HasReadableProperty(o, property))
				value = o.GetType().GetProperty(property).GetValue(o, null);

			return value;
		}

		/// <summary>
		/// Uses BindingFilter2, so non-public and inherited properties can be set, and nothing
		/// happens when the property is absent. index is for indexed properties and is null
		/// otherwise.
		/// </summary>
		public static void SetPropertyValue(object o, string propName, object value, object[] index)
		{
			if (HasProperty(BindingFilter2, o, propName))
				o.GetType().GetProperty(propName, BindingFilter2).SetValue(o, value, index);
		}

		/// <summary>
		/// Tries a declared-only lookup first and then the wider BindingFilter2 one, so inherited
		/// and non-public properties are found too. Any failure, including a cast to T that does
		/// not fit, returns default(T).
		/// </summary>
		public static T GetValue<T>(object o, string property, object[] ix)
		{
			T rv = default(T);

			try
			{
				if (HasProperty(BindingFilter, o, property))
				{
					PropertyInfo pi = o.GetType().GetProperty(property);
					if (pi != null)
						rv = (T)pi.GetValue(o, ix);
					else if (HasProperty(BindingFilter2, o, property))
						rv = (T)o.GetType().GetProperty(property, BindingFilter2).GetValue(o, ix);
				}
				else if (HasProperty(BindingFilter2, o, property))
				{
					rv = (T)o.GetType().GetProperty(property, BindingFilter2).GetValue(o, ix);
				}
			}
			catch
			{
			}

			return rv;
		}

		/// <summary>
		/// Rejects a value whose type cannot be assigned to the property and names both types in
		/// the message, while null skips the check. The property must be public for the lookup to
		/// find it. With a null property name, the value is only checked against the type of o.
		/// </summary>
		public static void SetValue(object o, string property, object value)
		{
			object _value = value;

			if (property != null)
			{
				PropertyInfo pi = o.GetType().GetProperty(property);
				if (_value != null)
				{
					if (!pi.PropertyType.IsAssignableFrom(value.GetType()))
						throw new Exception(string.Format("SetValue({0}:, '{2}' ({1}), {3}): '{2}' ({1}) isn't assignable from {3}.", o.GetType(), pi.PropertyType, property, _value.GetType()));
				}

				pi.SetValue(o, _value, null);
			}
			else
			{
				if (_value != null)
				{
					if (!o.GetType().IsAssignableFrom(_value.GetType()))
						throw new Exception(string.Format("SetValue({0}, '{1}', {2}): {0} isn't assignable from {2}.", o.GetType(), property, _value.GetType()));
				}
				o = _value;
			}
		}

		/// <summary>
		/// Uses the same path walk as GetPropertyValue, then sets the last segment on the object
		/// reached.
		/// </summary>
		public static void SetValue(object o, string[] propertyPath, object value)
		{
			object tmp = o;

			string prop = propertyPath[propertyPath.Length - 1];
			if (propertyPath.Length > 1)
			{
				for (int i = 0; i < propertyPath.Length - 1; i++)
					tmp = GetPropertyValue(tmp, propertyPath[i]);
			}

			SetValue(tmp, prop, value);
		}

		/// <summary>
		/// Assignability is checked before writing, as in SetValue, and the field must exist under
		/// the given flags.
		/// </summary>
		public static void SetFieldValue(BindingFlags flags, object o, string field, object value)
		{
			object _value = value;
			FieldInfo fi = o.GetType().GetField(field, flags);
			if (_value != null)
			{
				if (!fi.FieldType.IsAssignableFrom(value.GetType()))
					throw new Exception(string.Format("SetFieldValue({0}:, '{2}' ({1}), {3}): '{2}' ({1}) isn't assignable from {3}.", o.GetType(), fi.FieldType, field, _value.GetType()));
			}

			fi.SetValue(o, _value);
		}

		/// <summary>
		/// Missing fields give default(T), and a field whose value is not a T throws
		/// InvalidCastException.
		/// </summary>
		public static T GetFieldValue<T>(object o, string field)
		{
			T rv;

			rv = default(T);

			if (HasField(BindingFilter2, o, field))
				rv = (T)o.GetType().GetField(field, BindingFilter2).GetValue(o);

			return rv;
		}


		#endregion

		#region Serialization methods

		#region Serija <-> Object

		// Serialize the specified object using the specified formatter
		public static byte[] SerializeObject(System.Runtime.Serialization.IFormatter formatter, object pObject)
		{
			// Checked before serializing so the error names the type. The formatter's own failures
			// are rewrapped with the type name and keep the original as the inner exception. A
			// null object throws on GetType.
			if (!pObject.GetType().IsSerializable)
				throw new Exception(string.Format("Type {0} is not serializable.", pObject.GetType()));

			MemoryStream stream = new MemoryStream();

			try
			{
				formatter.Serialize(stream, pObject);
			}
			catch (Exception e)
			{
				// a simple hook to get a little more information about the problem
				throw new Exception(string.Format("SerializeObject({0}) failed.", pObject.GetType().Name), e);
			}

			// convert the memory stream to an array of bytes
			byte[] rv = stream.ToArray();

			// clean up, need to make sure we don't leak resources
			stream.Close();
			stream.Dispose();

			return rv;
		}

		// Serialize the specified object using the default formatter
		public static byte[] SerializeObject(object pObject)
		{
			// Uses a BinaryFormatter with no binder, since only deserialization installs
			// GenericDeserializationBinder.
			return SerializeObject(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(), pObject);
		}



		// Deserialize the specified object using the specified formatter
		public static object DeserializeObject(System.Runtime.Serialization.IFormatter formatter, byte[] raw)
		{
			// An empty array yields null without calling the formatter.
			if (raw.Length > 0)
			{
				MemoryStream stream = new MemoryStream(raw);

				object rv = formatter.Deserialize(stream);

				// clean up, need to make sure we don't leak resources
				stream.Close();
				stream.Dispose();

				return rv;
			}
			else return null;
		}

		// Deserialize the specified object using the default formatter
		public static object DeserializeObject(byte[] raw)
		{
			// Clone, LoadObject and ObjectFromBase64 all come through here, so all of them use
			// GenericDeserializationBinder.
			return DeserializeObject(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter() { Binder = new GenericDeserializationBinder() }, raw);
		}

		// Deserialize the specified object using the default formatter
		public static T DeserializeObject<T>(byte[] raw)
		{
			// Unlike the non-generic version, an empty array is passed to the formatter rather
			// than returning null. A result of another type throws on the cast.
			MemoryStream stream = new MemoryStream(raw);

			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			bf.Binder = new GenericDeserializationBinder();
			T rv = (T)bf.Deserialize(stream);

			stream = null;
			bf = null;

			return rv;
		}

		public static object LoadObject(string path)
		{
			byte[] raw = File.ReadAllBytes(path);

			return DeserializeObject(raw);
		}

		/// <summary>
		/// Fields are copied first, then properties, each value deep-copied. A property backed by a
		/// copied field is written a second time.
		/// </summary>
		public static void Copy(object source, object destination)
		{
			CopyFieldValues(source, destination);
			CopyProperyValues(source, destination);
		}

		internal static bool ContainsInterface(object p, Type type)
		{
			// A null object counts as implementing the type.
			if (p == null)
				return true;

			return type.IsAssignableFrom(p.GetType());
		}

		/// <summary>
		/// Binary-serializes the object and encodes it as Base64, and ObjectFromBase64 reverses
		/// this.
		/// </summary>
		public static string ObjectToBase64(object o)
		{
			MemoryStream ms = new MemoryStream();

			byte[] raw = Poly.SerializeObject(o);
			return Convert.ToBase64String(raw);
		}

		public static T ObjectFromBase64<T>(string data)
		{
			T rv = default(T);

			// Bad Base64, a failed deserialization or a wrong type all return default(T).
			try
			{
				byte[] raw = Convert.FromBase64String(data);
				object deserialized = Poly.DeserializeObject(raw);
				if (deserialized != null)
				{
					rv = (T)deserialized;
				}
			}
			catch
			{

			}

			return rv;
		}

		public static object ObjectFromBase64(string data)
		{
			object rv = null;

			// Unlike the generic version, errors here propagate to the caller.
			byte[] raw = Convert.FromBase64String(data);
			rv = Poly.DeserializeObject(raw);

			return rv;
		}

		#endregion

		#endregion

		#region Deep copy methods

		public static object Clone(object pObject)
		{
			// Makes a deep copy by a binary round trip, so the whole object graph must be
			// serializable. Fields marked NonSerialized come back with default values, such as
			// Query's DataSource.
			if (pObject == null)
				return null;

			byte[] raw = SerializeObject(pObject);

			object rv = DeserializeObject(raw);

			return rv;
		}

		public static OlapTable Clone(OlapTable table)
		{
			OlapTable clone = null;

			// Chosen by overload resolution only when the argument's static type is OlapTable. It
			// copies through Serializer.CloneOlapTable instead of the binary round trip.
			Serializer s = new Serializer();
			clone = s.CloneOlapTable(table);

			return clone;
		}

		public static T Clone<T>(object pObject)
		{
			if (pObject == null)
				return default(T);

			byte[] raw = SerializeObject(pObject);

			T rv = (T)DeserializeObject(raw);

			return rv;
		}

		public static object Serializiraj(object pObject)
		{
			// Uses the same round trip as Clone. The Copy methods use it so the destination gets
			// its own copies rather than the source's references.
			if (pObject == null)
				return null;

			byte[] raw = SerializeObject(pObject);

			object rv = DeserializeObject(raw);

			return rv;
		}

		/**
		 * Copy the values of corresponding properties from the source to the destination.
		 * Properties that exists only in the destination's graphRepresentation will remain untouched.
		 * @return Number of copied values. Zero indicates that neither a member nor a property was of concern.
		 */
		public static int CopyProperyValues(object s, object d)
		{
			// Reads properties declared on the source's own type (BindingFilter) but looks them up
			// on the destination by public name, so only public, writable destination properties
			// of the same name are written. Example: if the source declares A and B and the
			// destination has a public settable A only, the result is 1.
			if (s == null || d == null)
				return 0;

			int rv = 0;

			PropertyInfo[] pis = GetAllProps(s);

			object value, v;

			foreach (PropertyInfo pi in pis)
			{
				if (!pi.CanRead ||
					!HasWritableProperty(d, pi.Name))
					continue;

				value = pi.GetValue(s, null);

				v = Poly.Serializiraj(value);

				d.GetType().GetProperty(pi.Name).SetValue(d, v, null);
				rv++;


			}

			return rv;
		}

		public static int CopyProperyValues(BindingFlags bindings, object s, object d)
		{
			// Works like the overload above, but the given flags apply to both the source and
			// destination lookups.
			if (s == null || d == null)
				return 0;

			int rv = 0;

			PropertyInfo[] pis = GetAllProps(bindings, s);

			object value, v;
			foreach (PropertyInfo pi in pis)
			{
				if (!pi.CanRead ||
					!HasWritableProperty(bindings, d, pi.Name))
					continue;

				value = pi.GetValue(s, null);

				v = Poly.Serializiraj(value);

				d.GetType().GetProperty(pi.Name, bindings).SetValue(d, v, null);
				rv++;
			}

			return rv;
		}
		/**
		 * Copy the values of corresponding fields from the source to the destination 
		 * Fields that exists only in the destination's graphRepresentation will remain untouched.
		 * @param s The source whose field graphRepresentation will be read.
		 * @param d The destination whose field graphRepresentation will be written. 
		 * @return Number of copied values. Zero indicates that neither a member nor a property was of concern.
		 */
		public static int CopyFieldValues(object s, object d)
		{
			// With BindingFilter, only fields declared on the source's own type are copied, and
			// inherited fields are skipped.
			return CopyFieldValues(BindingFilter, s, d);
		}

		public static int CopyFieldValues(BindingFlags bindings, object s, object d)
		{
			if (s == null || d == null)
				return 0;

			int rv = 0;

			FieldInfo[] fis = GetAllFields(bindings, s);

			object value, v;

			foreach (FieldInfo fi in fis)
			{
				// Fields missing on the destination are skipped and not counted, and each value is
				// deep-copied before it is set.
				if (!HasField(bindings, d, fi.Name))
					continue;

				value = fi.GetValue(s);
				v = Poly.Serializiraj(value);

				d.GetType().GetField(fi.Name, bindings).SetValue(d, v);
				rv++;
			}

			return rv;
		}

		#endregion

		#region Has-/Get- members and properties

		/// <summary>
		/// BindingFilter is declared-only, so a property inherited from a base type reports false
		/// here.
		/// </summary>
		public static bool HasProperty(object o, string property)
		{
			return o.GetType().GetProperty(property, BindingFilter) != null;
		}

		public static bool HasProperty(BindingFlags bindings, object o, string property)
		{
			return o.GetType().GetProperty(property, bindings) != null;
		}


		public static bool HasField(object o, string field)
		{
			return o.GetType().GetField(field, BindingFilter) != null;
		}

		public static bool HasField(BindingFlags bindings, object o, string field)
		{
			return o.GetType().GetField(field, bindings) != null;
		}

		/// <summary>
		/// Uses the default public lookup, unlike HasProperty.
		/// </summary>
		public static bool HasReadableProperty(object o, string property)
		{
			PropertyInfo pi = o.GetType().GetProperty(property);
			bool rv = false;

			if (pi != null)
				rv = pi.CanRead;

			return rv;
		}

		public static bool HasWritableProperty(object o, string property)
		{
			PropertyInfo pi = o.GetType().GetProperty(property);
			bool rv = false;

			if (pi != null)
				rv = pi.CanWrite;

			return rv;
		}

		public static bool HasWritableProperty(BindingFlags bindings, object o, string property)
		{
			PropertyInfo pi = o.GetType().GetProperty(property, bindings);
			bool rv = false;

			if (pi != null)
				rv = pi.CanWrite;

			return rv;
		}



		public static PropertyInfo[] GetAllProps(object o)
		{
			return o.GetType().GetProperties(BindingFilter);
		}

		public static PropertyInfo[] GetAllProps(BindingFlags bindings, object o)
		{
			return o.GetType().GetProperties(bindings);
		}



		public static FieldInfo[] GetAllFields(object o)
		{
			return o.GetType().GetFields(BindingFilter);
		}

		public static FieldInfo[] GetAllFields(BindingFlags bindings, object o)
		{
			return o.GetType().GetFields(bindings);
		}


		/// <summary>
		/// UnicodeEncoding is UTF-16 little-endian, and StringToUnicodeByteArray is the matching
		/// reverse conversion.
		/// </summary>
		public static string UnicodeByteArrayToString(byte[] characters)
		{
			UnicodeEncoding encoding = new UnicodeEncoding();

			string @string = encoding.GetString(characters);

			return @string;
		}

		// Convert a string to a byte[] using UnicodeEncoding.
		public static byte[] StringToUnicodeByteArray(string pXmlString)
		{
			UnicodeEncoding encoding = new UnicodeEncoding();

			byte[] ret = encoding.GetBytes(pXmlString);

			return ret;
		}

		#endregion

		#region Serijalizacija i Deserijalizacija

		/**
		@brief Xml serijalizacija
		*/
		public static string XmlSerijalizacija(object pObject)
		{
			// Serializes with XmlSerializer for the runtime type through a UTF-16 XmlTextWriter,
			// then turns the written bytes back into a string.
			string xmlizedString = null;

			MemoryStream memoryStream = new MemoryStream();
			XmlSerializer xs = new XmlSerializer(pObject.GetType());
			XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.Unicode);
			xs.Serialize(xmlTextWriter, pObject);
			memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
			xmlizedString = UnicodeByteArrayToString(memoryStream.ToArray());

			return xmlizedString;
		}

		/**
		@brief Xml deserijalizacija
		*/
		public static T XmlDeserijalizacija<T>(string pXmlizedString)
		{
			// Encodes the string back to UTF-16 bytes, the same encoding XmlSerijalizacija writes,
			// and deserializes them as T.
			T rv;

			rv = default(T);

			XmlDocument xmlDocument = new XmlDocument();
			XmlSerializer xs = new XmlSerializer(typeof(T));

			MemoryStream memoryStream = new MemoryStream(StringToUnicodeByteArray(pXmlizedString));
			XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.Unicode);
			rv = (T)xs.Deserialize(memoryStream);

			return rv;
		}




		#endregion

		#region Loading and Storing objects

		public static object Load(System.Runtime.Serialization.IFormatter formatter, string fn)
		{
			// Reads the whole file and deserializes it with the given formatter, so an empty file
			// gives null.
			byte[] raw = File.ReadAllBytes(fn);

			return DeserializeObject(formatter, raw);
		}

		public static T Load<T>(string fn)
		{
			T rv = default(T);

			// Uses DeserializeObject<T>, so the default binder applies and the result must be a T.
			byte[] raw = File.ReadAllBytes(fn);

			rv = DeserializeObject<T>(raw);

			return rv;
		}

		/// <summary>
		/// Reports and dashboards are translated to an AnalysisProject and written by
		/// Serializer.SerializeComposit. Every other object, connection data included, is
		/// binary-formatted straight to the file.
		/// </summary>
		public static bool Save(object o, string fn)
		{
			Serializer fs = new Serializer();

			bool saved = false;

			/**
			 * Old report format requires direct manipulation
			 */
			if (o is Report)
			{
				ReportAnalysisTranslator r = new ReportAnalysisTranslator();
				AnalysisProject ap = r.ReportToAnalysis((Report)o);

				fs.SerializeComposit(ap, null, fn);
			}
			else if (o is DashBoard)
			{
				ReportAnalysisTranslator r = new ReportAnalysisTranslator();
				AnalysisProject ap = r.ReportToAnalysis(o as DashBoard);

				fs.SerializeComposit(ap, null, fn);

				saved = true;
			}
			else if (o is OlapConnectionData)
			{
				saved = Save(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(), o, fn);
			}
			else if (o is SoapConnectionData)
			{
				saved = Save(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(), o, fn);
			}
			else
			{
				saved = Save(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(), o, fn);
			}

			return true;
		}

		/// <summary>
		/// Overwrites fn with the serialized bytes, and serialization or file errors propagate.
		/// </summary>
		public static bool Save(System.Runtime.Serialization.IFormatter formatter, object o, string fn)
		{
			bool rv = true;
			File.WriteAllBytes(fn, SerializeObject(formatter, o));
			return rv;
		}

		#endregion

		#region Instanciranje tipova sa nepoznatim klasom

		/**
		 * Instantiate an object of type @e 'assembly.type'
		 */
		public static object Instanciraj(string assembly, string type)
		{
			// Needs the assembly's display name and a public parameterless constructor on the
			// type.
			object rv = AppDomain.CurrentDomain.CreateInstanceAndUnwrap(assembly, type);

			if (rv == null)
				throw new Exception(string.Format("Instanciranje novog objekta tipa {0} iz {1} nije uspjelo.", type, assembly));

			return rv;
		}

		/**
		 * Instantiate an object of type @e 'type', if it is located within a file 'assembly'
		 */
		public static object Instanciraj(string st)
		{
			// Scans every loaded assembly for a type whose full name matches st, ignoring case,
			// then creates it from that assembly using st as given. No match returns null.
			Type[] types;
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();

			string assembly = null;

			foreach (Assembly assm in assemblies)
			{
				types = assm.GetTypes();

				foreach (Type type in types)
					if (type.FullName.ToLower() == st.ToLower())
					{
						assembly = assm.FullName;
						return Instanciraj(assembly, st);
					}
			}
			return null;
		}

		public static T Instanciraj<T>()
		{
			// Needs a public parameterless constructor on T.
			T rv = (T)Activator.CreateInstance(typeof(T));

			return rv;
		}

		public static object Instanciraj(Type t)
		{
			object rv = Activator.CreateInstance(t);

			return rv;
		}

		#endregion

		/**
		 * It will look up the {@code o} to find out what kind of object it is, and deceide what should be done.
		 */
		public static void Save(Calrivex.Lib.Objects.ILocation o)
		{
			// Resolves to Save(object, string), so the object is written to its own Location path.
			// A Repository, for instance, is binary-formatted there.
			Save(o, o.Location);
		}
	}
}
