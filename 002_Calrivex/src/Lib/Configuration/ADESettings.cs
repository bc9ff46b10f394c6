using System.Configuration;
using Calrivex.Merlin;

namespace Calrivex.Lib.Configuration
{
    /// <summary>
    /// Settings of Business Insights 4: the look of new reports.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class ADESettings : RepositoryStoredSettings
    {
        public string TableStyle = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";
        /// <summary>
        /// Value format of new reports, 0 to 3 (0 takes the server's formatted values).
        /// </summary>
        public int Formatting = 0;

        protected override string RootNodeName
        {
            get { return "ADESettingsRootNode"; }
        }

        protected override string SettingNodeName
        {
            get { return "ADEAppSettings"; }
        }

        protected override NodeType SettingNodeType
        {
            get { return NodeType.ADESettings; }
        }
    }
}
