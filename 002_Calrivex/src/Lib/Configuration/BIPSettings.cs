/*
 * Holds application-wide connection, setup and storage settings as plain string fields behind
 * get/set properties, and implements ICalrivexApplicationSettings. Every value is text, including
 * the flags UseIntegratedSecurity, WriteTestPassed and SetupComplete, so callers must parse them.
 * No property checks or transforms its value, and the constructor assigns nothing, so each value
 * stays null until something sets it.
 */
using System.Configuration;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;
using System.Xml.Serialization;
using Calrivex.Merlin;

namespace Calrivex.Lib.Configuration
{
    /// <summary>
    /// SettingsSerializeAs.Xml asks the settings provider to store an instance as XML. That path
    /// relies on the public parameterless constructor and on the public read/write properties
    /// below.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class BIPSettings : ICalrivexApplicationSettings
    {

        #region Fields

        private string m_Licence;
        private string m_DefaultControlPanel;
        private string m_MasterCatalog;
        private string m_ServerName;
        private string m_ServerInstance;
        private string m_DatabaseName;
        /// <summary>
        /// This flag and the two status fields below hold text, not bool, so a value read back is
        /// only a string for callers to compare or parse.
        /// </summary>
        private string m_UseIntegratedSecurity;
        private string m_ServerUserName;
        private string m_ServerPassword;
        /// <summary>
        /// Nothing here builds ConnectionString from ServerName, ServerInstance, DatabaseName or
        /// the credentials. If only one side is updated, the two can disagree.
        /// </summary>
        private string m_ConnectionString;
        private string m_db_XmlAnalysisConnString;
        private string m_WriteTestPassed;
        private string m_SetupComplete;
        private string m_Domain;
        private string m_RepositoryRoot;
        private string m_defaultSaveLocation;

        #endregion
        #region Constructors

        /// <summary>
        /// Sets no defaults. A new instance reads null from every property until it is assigned or
        /// deserialized.
        /// </summary>
        public BIPSettings()
        {
        }

        #endregion
        #region Properties

        public string Licence
        {
            get { return m_Licence; }
            set { m_Licence = value; }
        }

        public string DefaultControlPanel
        {
            get { return m_DefaultControlPanel; }
            set { m_DefaultControlPanel = value; }
        }

        public string MasterCatalog
        {
            get { return m_MasterCatalog; }
            set { m_MasterCatalog = value; }
        }

        public string ServerName
        {

            get { return m_ServerName; }
            set { m_ServerName = value; }
        }

        public string ServerInstance
        {
            get { return m_ServerInstance; }
            set { m_ServerInstance = value; }
        }

        public string DatabaseName
        {
            get { return m_DatabaseName; }
            set { m_DatabaseName = value; }
        }

        public string UseIntegratedSecurity
        {
            get { return m_UseIntegratedSecurity; }
            set { m_UseIntegratedSecurity = value; }
        }

        public string ServerUserName
        {
            get { return m_ServerUserName; }
            set { m_ServerUserName = value; }
        }

        public string ServerPassword
        {
            get { return m_ServerPassword; }
            set { m_ServerPassword = value; }
        }

        public string ConnectionString
        {
            get { return m_ConnectionString; }
            set { m_ConnectionString = value; }
        }

        public string db_XmlAnalysisConnString
        {
            get { return m_db_XmlAnalysisConnString; }
            set { m_db_XmlAnalysisConnString = value; }
        }

        public string WriteTestPassed
        {
            get { return m_WriteTestPassed; }
            set { m_WriteTestPassed = value; }
        }

        public string SetupComplete
        {
            get { return m_SetupComplete; }
            set { m_SetupComplete = value; }
        }


        public string Domain
        {
            get { return m_Domain; }
            set { m_Domain = value; }
        }

        public string RepositoryRoot
        {
            get { return m_RepositoryRoot; }
            set { m_RepositoryRoot = value; }
        }

        /// <summary>
        /// Under XML serialization the element takes the property name as written, lowercase first
        /// letter included, so renaming it changes the stored format.
        /// </summary>
        public string defaultSaveLocation
        {
            get { return m_defaultSaveLocation; }
            set { m_defaultSaveLocation = value; }
        }

        #endregion

        #region Methods

        public void Save()
        {
        }

        public void Init()
        {
        }

        /// <summary>
        /// These settings keep no repository of their own.
        /// </summary>
        public NeoRepo Repository
        {
            // Callers reading Repository here always get null and must check for it before use.
            get { return null; }
        }

        #endregion // Public methods

    }
}
