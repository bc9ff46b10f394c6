using System;
using Calrivex.Meta;
using Calrivex.Lib.Factory;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Every sub-particle has a key, a caption and a description besides its identity.
    /// </summary>
    public interface ISubParticle : IOID
    {
        /// <summary>
        /// Short id ( "Country" )
        /// </summary>        
        String Key { get; set; }

        /// <summary>
        /// Short name ( "Country" ) 
        /// </summary>        
        String Caption { get; set; }

        /// <summary>
        /// Description ( "Dimension - Country" ) 
        /// </summary>
        String Description { get; set; }
    }
}
