/*
 * Lets old serialized streams load into current types by rewriting type and assembly names during
 * deserialization. BindToType first renames retired namespaces and two chart types, then tries a
 * chain of Type.GetType lookups. These run against the stream's assembly, the running assembly and
 * any loaded assembly with the same short name, and the first one found is returned. Errors
 * anywhere are swallowed, so the result may be null and the formatter decides what happens next.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Class, used for real deserialization of a serialized object.
    /// </summary>
    /// <remarks>
    /// To reach full version compatibility, functionality or the type itself must not be changed.
    /// </remarks>
    internal class GenericDeserializationBinder : SerializationBinder
    {
        /// <summary>
        /// Method that is used in the deserializaion process to get information from the real .NET assemlby about the type being deserialized.
        /// </summary>
        /// <remarks>
        /// To reach full version compatibility functionality of this method or the type itself must not be changed.
        /// </remarks>
        /// <param name="assemblyName">The short, partially-qualified assembly name of the type being deserialized obtained from the assembly attribute of the serialized stream (When only the name without any other info is provided - without the version, culture and token.).</param>
        /// <param name="typeName">The official name of the type including the namespace in the real .NET assembly.</param>
        /// <returns>A reference to the type sought.</returns>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The renames run before any lookup, so every later attempt uses the current names.
            string originalTypeName = typeName;
            // obsolete namespace migration
            originalTypeName = originalTypeName.Replace("GarroTix.Orion.Configuration.", "Calrivex.Lib.Configuration.");
            originalTypeName = originalTypeName.Replace("GarroTix.Orion.Core.", "Calrivex.Lib.Core.");

            originalTypeName = originalTypeName.Replace("GarroTix.MiniGraph.C1GraphConfiguration", "Calrivex.Lib.Configuration.C1ChartConfiguration");
            originalTypeName = originalTypeName.Replace("GarroTix.MiniGraph.MiniGraphType", "Calrivex.Lib.Configuration.MiniChartType");
            
            Type type = null;             
            try
            {
                Assembly typeAssembly = null;
                try
                {
                    // First try is the renamed type in exactly the assembly named by the stream; a
                    // failure here leaves type null and moves on.
                    type = Type.GetType(string.Format("{0}, {1}", originalTypeName, assemblyName));
                    if (type != null) typeAssembly = Assembly.GetAssembly(type);
                }
                catch {                    
                }
                
                if (type != null) return type;
                string executing = Assembly.GetExecutingAssembly().FullName;
                // A stream written by the old application assembly is looked up in the running
                // assembly when that differs from the old one.
                if (!executing.StartsWith("GarroTix.AnalysisCenter") && assemblyName.StartsWith("GarroTix.AnalysisCenter"))
                {
                    type = Type.GetType(string.Format("{0}, {1}", originalTypeName, executing));
                    if (type != null) return type;
                }

                if (!assemblyName.Contains("GarroTix.AnalysisCenter") || originalTypeName.Contains("GarroTix.AnalysisCenter"))
                {
                    // Type names of generics embed assembly-qualified argument names, so the old
                    // full assembly name inside them is replaced by the running assembly's full
                    // name.
                    string replacedName = originalTypeName.Replace("GarroTix.AnalysisCenter, Version=1.0.0.0, Culture=neutral, PublicKeyToken=db5152731a76f475", executing);
                    type = Type.GetType(string.Format("{0}, {1}", replacedName, executing));
                    if (type != null) return type;
                    type = Type.GetType(string.Format("{0}, {1}", replacedName, assemblyName));
                    if (type != null) return type;
                }
                // Types from the old chart assembly are tried in the running assembly, then in the
                // named one.
                if (assemblyName.Contains("GarroTix.MiniGraph"))
                {
                    string replacedName = originalTypeName;
                    type = Type.GetType(string.Format("{0}, {1}", replacedName, executing));
                    if (type != null) return type;
                    type = Type.GetType(string.Format("{0}, {1}", replacedName, assemblyName));
                    if (type != null) return type;
                }
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                // Keeps the short name plus a comma, so "Foo, Version=..." matches any loaded
                // "Foo," whatever its version, but not "FooBar".
                string pattern = assemblyName.Split(',')[0] + ",";
                foreach (var assembly in assemblies)
                {
                    if (assembly.FullName.StartsWith(pattern))
                    {
                        // The first matching assembly ends the search even when the lookup there
                        // returns null.
                        return Type.GetType(string.Format("{0}, {1}", originalTypeName, assembly.FullName));
                    }
                }

                // Last resort: the renamed type in the running assembly.
                string typeToDeserialize = string.Format("{0}, {1}", originalTypeName, Assembly.GetExecutingAssembly().FullName);
                type = Type.GetType(typeToDeserialize);

            }
            catch (Exception)
            {
            }
            return type;
        }
    }
}
