using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Binds the types a binary document file holds (what the program's analyses, reports,
    /// dashboards and their settings write) and nothing else: the program's own types, enums and
    /// primitives, interfaces and abstract types (member declarations only), System.Drawing's
    /// types and the framework types listed below. Old type names are mapped as
    /// GenericDeserializationBinder maps them. Any other type stops the read, since a formatter
    /// whose binder returns no type loads the named type itself.
    /// </summary>
    internal class DocumentDeserializationBinder : GenericDeserializationBinder
    {
        static readonly string[] ProgramAssemblies = { "Calrivex", "Calrivex.Lib.WinControls", "Calrivex.MdxDesigner", "Business Insights 2" };

        static readonly string[] FrameworkTypes =
        {
            "System.Object", "System.String", "System.Decimal", "System.DateTime", "System.TimeSpan", "System.Guid", "System.Version", "System.DBNull", "System.Nullable`1",
            "System.Collections.ArrayList", "System.Collections.Hashtable",
            "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2", "System.Collections.Generic.KeyValuePair`2", "System.Collections.Generic.SortedList`2",
            "System.Collections.Generic.GenericEqualityComparer`1", "System.Collections.Generic.ObjectEqualityComparer`1", "System.Collections.Generic.EnumEqualityComparer`1",
            "System.Collections.Generic.GenericComparer`1", "System.Collections.Generic.ObjectComparer`1",
            // event handlers between the document's own objects, and the types they name
            "System.DelegateSerializationHolder", "System.DelegateSerializationHolder+DelegateEntry", "System.Reflection.MemberInfoSerializationHolder", "System.UnitySerializationHolder",
            "System.Data.DataTable"
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = base.BindToType(assemblyName, typeName);
            if (type == null || !IsDocumentType(type))
                throw new SerializationException(string.Format("Type '{0}' from '{1}' is not part of a document.", typeName, assemblyName));
            return type;
        }

        static bool IsDocumentType(Type type)
        {
            if (type.HasElementType)
                return IsDocumentType(type.GetElementType());
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
                return IsDocumentType(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsDocumentType);
            if (type.IsPrimitive || type.IsEnum || type.IsInterface || type.IsAbstract || ProgramAssemblies.Contains(type.Assembly.GetName().Name))
                return true;
            if (type.Assembly == typeof(Color).Assembly)
                return type.Namespace == "System.Drawing";
            return (type.Assembly == typeof(object).Assembly || type.Assembly == typeof(Uri).Assembly || type.Assembly == typeof(DataTable).Assembly)
                && FrameworkTypes.Contains(type.FullName);
        }
    }
}
