using System.Linq;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Table positional indicators
    /// </summary>
    public enum TableTypes
    {
        /// <summary>
        /// Users table from (authentication stuff goes here)
        /// </summary>
        Users = 0,

        /// <summary>
        /// Usergoups table 
        /// </summary>
        Groups = 1,

        /// <summary>
        /// REPOSITORY tables with ALL available data
        /// </summary>
        Repository = 2,

        /// <summary>
        /// Only REPOSITORY table for report designer client
        /// </summary>
        RepositoryRepOnly = 3
    }
}
