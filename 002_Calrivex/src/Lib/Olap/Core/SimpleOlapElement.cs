
/*
 * Plain data holder for one OLAP element. The nullable fields stay null until a caller assigns
 * them.
 */
namespace Calrivex.Lib.Olap.Core
{   
    public class SimpleOlapElement
    {
        public int elementID;
        public string elementType;
        public string uniqueName;
        public string caption;
        public int? parentID  = null;
        public int? levelDepth = null;
        public int? hierarchyMemberCount = null;
    }
}
