using System.Collections.Specialized;
using System.Configuration;
using Calrivex.Lib.Objects;
using Calrivex.Merlin;

namespace Calrivex.Lib.Configuration
{
    /// <summary>
    /// Settings of the Analysis Center: look of new reports, the window, the repository it opens
    /// and its recent documents.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class ACSettings : RepositoryStoredSettings
    {
        /// <summary>
        /// Name of the embedded chart style resource used for new reports.
        /// </summary>
        public string ChartStyle = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";
        /// <summary>
        /// Name of the colour schema used for new charts.
        /// </summary>
        public string ChartColors = null;
        /// <summary>
        /// Name of the embedded table style resource used for new reports.
        /// </summary>
        public string TableStyle = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";
        /// <summary>
        /// Value format of new reports: 0 client, 1 short, 2 short with decimals, 3 the server's formatted values.
        /// </summary>
        public int Formatting = 0;
        public bool MergeCells = false;

        public string ThemeName = null;
        public string LanguageCode = "en-US";
        public string QAT = "";
        public bool QatBelowRibbon = false;
        public bool RibbonMinimized = false;
        public bool SideBarShow = true;
        public string ApplicationStyle = "Office2010Blue";

        public LocationTypeEnum RepositoryType;
        public bool IsRepoConfigured = false;
        public string DefaultSQLRepoLocation = "";
        public string DefaultWebDavRepoAddress = "";
        public string DefaultFSRepoSettingsLocation = "";
        public bool WebDavUseCurrentUser = false;
        public string WebDavUsername = "";
        public string WebDavPassword = "";
        public string WebDavDomain = "";
        /// <summary>
        /// The repositories of the repository explorer, as a Base64 string.
        /// </summary>
        public string Repositories = null;

        public StringCollection RecentDocuments = new StringCollection();
        public string LastControlPanel = null;

        protected override string RootNodeName
        {
            get { return "ACSettingsRootNode"; }
        }

        protected override string SettingNodeName
        {
            get { return "ACAppSettings"; }
        }

        protected override NodeType SettingNodeType
        {
            get { return NodeType.ACSettings; }
        }
    }
}
