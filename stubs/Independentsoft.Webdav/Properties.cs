// Stands in for the property types of Independentsoft.Webdav (the library is not served):
// PropertyName, DavProperty, Property, PropertyList and ResourceInfo, as List results carry them.
using System.Collections.Generic;
using System.Linq;

namespace Independentsoft.Webdav
{
    public class PropertyName
    {
        public PropertyName(string name) : this(name, "DAV:")
        {
        }

        public PropertyName(string name, string nameSpace)
        {
            Name = name;
            Namespace = nameSpace;
        }

        public string Name { get; private set; }

        public string Namespace { get; private set; }

        public override bool Equals(object obj)
        {
            PropertyName other = obj as PropertyName;
            return other != null && other.Name == Name && other.Namespace == Namespace;
        }

        public override int GetHashCode()
        {
            return (Namespace + Name).GetHashCode();
        }
    }

    public static class DavProperty
    {
        public static readonly PropertyName DisplayName = new PropertyName("displayname");
        public static readonly PropertyName IsFolder = new PropertyName("isfolder");
    }

    public class Property
    {
        public Property(PropertyName name, string value)
        {
            Name = name;
            Value = value;
        }

        public PropertyName Name { get; private set; }

        public string Value { get; private set; }
    }

    public class PropertyList : List<Property>
    {
        /// <summary>
        /// The property of that name, or null when the server did not return it.
        /// </summary>
        public Property this[PropertyName name]
        {
            get { return this.FirstOrDefault(p => p.Name.Equals(name)); }
        }
    }

    public class ResourceInfo
    {
        public ResourceInfo(string address)
        {
            Address = address;
            Properties = new PropertyList();
        }

        public string Address { get; private set; }

        public PropertyList Properties { get; private set; }
    }
}
