using Calrivex.Lib.Objects;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    /// <summary>
    /// Carries the repository choice between the configuration wizard, the repository explorer and
    /// its host: the location type plus the fields of that type. The host stores them in its
    /// settings (SetRepositorySettings) and passes the defaults back in on the next start.
    /// </summary>
    public class DefaultRepositorySettings
    {
        public LocationTypeEnum LocationType { get; set; }

        /// <summary>
        /// When set, a first root node is added to a newly loaded repository.
        /// </summary>
        public bool AddDefaultRootNode { get; set; }

        #region File system
        public string FileSystemSettingsLocation { get; set; }
        public string DefaultRootLocation { get; set; }
        #endregion

        #region Database
        public string DatabaseConnectionString { get; set; }
        public string dbUsername { get; set; }
        public string dbPassword { get; set; }
        public bool LinkAccount { get; set; }
        #endregion

        #region WebDAV
        public string SharepointLocation { get; set; }
        public bool UseCurrentWinAccount { get; set; }
        public string WinUsername { get; set; }
        public string WinPassword { get; set; }
        public string WinDomain { get; set; }
        #endregion
    }
}
