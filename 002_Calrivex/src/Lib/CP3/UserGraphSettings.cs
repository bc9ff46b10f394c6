using System;

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// A chart layout a user saved under a name, kept with the analysis project.
    /// </summary>
    [Serializable]
    public class UserGraphSettings
    {
        private string name;
        private string savedGraph;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The saved chart layout, as C1ChartConfiguration.SavedGraph holds it.
        /// </summary>
        public string SavedGraph
        {
            get { return savedGraph; }
            set { savedGraph = value; }
        }
    }
}
