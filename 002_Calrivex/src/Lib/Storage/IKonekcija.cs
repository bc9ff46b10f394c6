using System;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Storage
{
    /// <summary>
    /// Interface for a single connection
    /// </summary>
    public interface IKonekcija : IObjekt
    {
        /// <summary>
        /// Gets or sets connection string
        /// </summary>
        string DSN { get; set; }

        /// <summary>
        /// String representation of object
        /// </summary>
        /// <returns>Name of object</returns>
        string ToString();
    }
}
