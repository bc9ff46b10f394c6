using System.Collections.Specialized;
using System.Configuration;
using System.Xml.Serialization;
using Calrivex.Merlin;

namespace Calrivex.Lib.Configuration
{
    /// <summary>
    /// Settings of the MDX Designer add-in: look of new reports, the repository it opens and its
    /// recent documents.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class MDXDesignerSettings : RepositoryStoredSettings
    {
        public string ChartStyle = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";
        public string ChartColors = null;
        public string TableStyle = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";
        /// <summary>
        /// Value format of new reports, 0 to 3 (0 takes the server's formatted values).
        /// </summary>
        public int Formatting = 0;
        public bool MergeCells = false;

        public string LanguageCode = "en-US";

        /// <summary>
        /// Name of a LocationTypeEnum member, or empty while no repository is configured.
        /// </summary>
        public string RepositoryType = "";
        public bool IsRepoConfigured = false;
        public string DefaultSQLRepoLocation = "";
        public string DefaultWebDAVRepoAddress = "";
        public string DefaultFileSystemSettingLocation = "";
        public bool WebDavUseCurrentUser = false;
        public string WebDavUsername = "";
        public string WebDavPassword = "";
        public string WebDavDomain = "";

        public StringCollection RecentDocuments = new StringCollection();

        /// <summary>
        /// The settings file of a file system repository; the same value as
        /// DefaultFileSystemSettingLocation, which the repository is opened from.
        /// </summary>
        [XmlIgnore]
        public string FileSystemSettingsLocation
        {
            get { return DefaultFileSystemSettingLocation; }
            set { DefaultFileSystemSettingLocation = value; }
        }

        protected override string RootNodeName
        {
            get { return "MDXDesignerSettingsRootNode"; }
        }

        protected override string SettingNodeName
        {
            get { return "MDXDesignerAppSettings"; }
        }

        protected override NodeType SettingNodeType
        {
            get { return NodeType.MDXDesignerSettings; }
        }
    }
}
