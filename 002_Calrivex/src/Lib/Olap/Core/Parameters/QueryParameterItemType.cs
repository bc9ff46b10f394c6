using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Core.Parameters
{
    // odredjuje tip na osnovu koji se gradi MDX. U root cube su samo : MeasureUniqueName, DimensionUniqueName
    // ostali se zove po redu npr. DATABASEement OBVEZNO MDXParameterType.DatabaseName - trazi je database-ovog Cube-a
    // ostali od jednostavnijeg ka bogatijoj hijerarhiji
    [Serializable]
    public enum QueryParameterItemType
    {
        /// <summary>
        /// Order runs from simple names to deeper hierarchy; members after this are unique names.
        /// </summary>
        StringExpression,
        ServerName,             // naziv servera
        DatabaseName,           // ovo je tip DatabaseElement.UniqueName
        CubeName,               // ovo je tip CubeElement.UniqueName
        DimensionUniqueName,    // ovo je tip DimensionElement.UniqueName
        HierarchyUniqueName,    // ovo je tip HierarchyElement.UniqueName
        LevelUniqueName,        // ovo je tip LevelElement.UniqueName
        MemberUniqueName,       // ovo je tip MemberElement.UniqueName
        ChildMemberUniqueName,  // ovo je tip MemberElement.UniqueName
        MeasureUniqueName,      // ovo je tip MeasureElement.UniqueName
        MemberPropertyUniqueName, // ovo je tip PropertyElement.UniqueName
        MemberPropertyValue,    // ovo je tip PropertyElement.UniqueValue
        ServerSetUniqueName,
        /// <summary>
        /// The value is an MDX function call rather than a member name.
        /// </summary>
        FunctionName            // Ovo je funkcija u MDX-u npr. CurrentMember([Date].[Year Month].[Year].CurrentMember). 
    }
}
