/*
 * Kinds of OLAP metadata query a factory can run, from catalogs and cubes down to members, level
 * properties, KPIs and sets.
 */
namespace Calrivex.Lib.Factory
{
    public enum OlapElementFactoryQueryTypeEnum
    {
        Unknown,
        Catalogs,
        Cubes,
        Dimensions, 
        Hierarchies,
        Levels,
        MembersOfLevel,
        ChildrenOfMember,
        LevelProperties,
        KeyPerformanceIndicators,
        Sets
    }
}
