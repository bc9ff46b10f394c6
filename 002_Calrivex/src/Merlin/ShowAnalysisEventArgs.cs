using System;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Carries the repository node a show-analysis or get-content request is about.
    /// </summary>
    public class ShowAnalysisEventArgs : EventArgs
    {
        public Node Node { get; set; }
    }
}
