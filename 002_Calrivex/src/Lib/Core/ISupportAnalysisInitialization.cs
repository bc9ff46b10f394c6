/*
 * Adds a settable IsInitializing flag to the standard BeginInit and EndInit pair.
 */
using System.ComponentModel;

namespace Calrivex.Lib.Core
{
    public interface ISupportAnalysisInitialization : ISupportInitialize
    {
        bool IsInitializing { get; set; }
    }
}
