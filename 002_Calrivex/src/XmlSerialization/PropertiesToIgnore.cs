/*
 * List of type and property pairs for the serializer to skip. Every new list starts with one
 * entry, for a property named Item on object.
 */
using System.Collections.Generic;

namespace Calrivex.XmlSerialization
{
	public class PropertiesToIgnore : List<PropertyData>
	{
		#region Constructors and Destructors

		public PropertiesToIgnore()
		{
			Add(new PropertyData(typeof(object), "Item"));
		}

		#endregion
	}
}
