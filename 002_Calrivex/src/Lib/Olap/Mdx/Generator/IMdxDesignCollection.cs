using Calrivex.Lib.Olap.Core;

namespace Calrivex.Lib.Olap.Mdx.Generator
{
    /// <summary>
    /// The design elements of one part of an MDX structure (an axis, its functions, the slicer...).
    /// </summary>
    public interface IMdxDesignCollection : IOlapCollection<MdxDesignElement>
    {
    }
}
