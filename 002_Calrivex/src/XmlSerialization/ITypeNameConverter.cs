using System;

namespace Calrivex.XmlSerialization
{
	/// <summary>
	/// Defines the concept of how to convert .NET types to type names and back.
	/// </summary>
	public interface ITypeNameConverter
	{
		/// <summary>
		/// Convert the specified type name to a .NET type.
		/// </summary>
		Type ConvertToType(string typeName);

		/// <summary>
		/// Convert the specified .NET type to some kind of type name.
		/// </summary>
		string ConvertToTypeName(Type type);
	}
}
