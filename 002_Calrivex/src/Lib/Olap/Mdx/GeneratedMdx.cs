/*
 * MDX command whose text is generated from its MdxStructure. The constructors build that structure
 * or take it as given. While the mdx_source setting is "designer", Code regenerates the query
 * through MdxFactory.GenerateSelect on every read.
 */
namespace Calrivex.Lib.Olap.Mdx
{
    using System;

    using Calrivex.Lib.Olap.Mdx.Generator;
    using Calrivex.Lib.Factory;
    using Calrivex.Lib.Olap.MDX.Generator;
    using Calrivex.Lib.Core;

    [Serializable]
    public class GeneratedMdx : BaseMDX
    {
        public GeneratedMdx() : base() { }
        /// <summary>
        /// The twelve design collections are passed, in the same order, to the MdxStructure
        /// constructor.
        /// </summary>
        public GeneratedMdx(IMdxDesignCollection with, IMdxDesignCollection axis0, IMdxDesignCollection axis0Functions,
            IMdxDesignCollection axis0HierarchyFunctions, IMdxDesignCollection axis1,
            IMdxDesignCollection axis1Functions, IMdxDesignCollection axis1HierarchyFunctions, IMdxDesignCollection from,
            IMdxDesignCollection where, IMdxDesignCollection whereFunctions, IMdxDesignCollection whereHierarchyFunctions, IMdxDesignCollection cellProperties)
            : base()
        {
            this.Structure = new MdxStructure(
                with, axis0, axis0Functions, axis0HierarchyFunctions, axis1,
                axis1Functions, axis1HierarchyFunctions, from, where, 
                whereFunctions, whereHierarchyFunctions, cellProperties
            );
        }
        public GeneratedMdx(MdxStructure mdx)
            : base()
        {
            this.Structure = mdx;
        }

        /// <summary>
        /// A missing mdx_source setting counts as "designer", and so does null Settings. With any
        /// other value the getter returns whatever base.Code holds at that moment.
        /// </summary>
        public override string Code {
            get { // With the designer as the source the query is generated from Structure,
                // otherwise the stored code is returned.
                if (Settings == null || 
                    Settings.GetValue<string>("mdx_source", "designer") == "designer") {
                    MdxFactory f = new MdxFactory(null);
                    base.Code = f.GenerateSelect(this.Structure).Code;
                }
                return base.Code;
            }
            set { /* read only type */ }
        }

        /// <summary>
        /// Delegates to the generic Transform, which applies the transformations to a clone of this
        /// command and returns the clone.
        /// </summary>
        public override IQueryCommand Transform(ITransformations t)
        {
            return Transform<GeneratedMdx>(t);
        }
    }
}
