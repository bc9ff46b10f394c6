/*
 * Holds scheduler configuration as public fields and persists the whole object through a NeoRepo
 * repository backed by Settings.xml in the settings folder. Init opens or creates a root for that
 * folder. If no SchedulerSettings node exists, it creates one from this instance's current values.
 * It then loads the stored object and copies its fields onto this instance. Save writes this
 * instance back to the node found by Init and does nothing until Init has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using Calrivex.Merlin;


namespace Calrivex.Lib.Configuration
{
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class SchedulerSettings : ICalrivexApplicationSettings
    {
        public string ExecutionMachine = "";
        public bool UseDefaultOutput = false;
        public string DefaultOutputLocation = "";
        public string Sender = "";

        public string SMTPServer = "";
        public int SPTPPort = 0;
        public string SMTPUsername = "";
        public string SMTPPassword = "";

        public bool Configured = false;

        public StringCollection ExecutionMachineCollection = new StringCollection();
        public string SslMode = "None";

        public string languageCode = "en-US";

        public bool AllowDataUpload = false;

        public string serviceName = "Calrivex Scheduler Service";

        public List<string> LastSettings = new List<string>();

        private string localName = "Local";

        private string rootNodeName = "SchedulerSettingsRootNode";

        private NeoRepo repo = null;

        private RootNode rootNode = null;

        private Node settingNode = null;

        private string settingNodeName = "SchedulerAppSettings";

        private string schedulerSettingsExtension = "scheduler-settings";

        public SchedulerSettings()
        {
        }

        public void Save()
        {
            // Without a prior Init, all three are null and the save is skipped silently.
            if (repo == null || rootNode == null || settingNode == null) return;
            repo.Update(settingNode, this);
        }

        public void Init()
        {
            ISource source = new FileSystemSource(RENDARA.FileSystemSettingsFolder + "Settings.xml");
            RepositorySettings settings = new Calrivex.Merlin.RepositorySettings(source);
            repo = new NeoRepo(settings);
            // An empty settings list means no root exists yet, so one is added for the settings
            // folder; otherwise the existing root is looked up by that folder path.
            if (repo.Settings.Count == 0)
            {
                rootNode = repo.AddFileSystemRoot(rootNodeName, RENDARA.FileSystemSettingsFolder, RENDARA.FileSystemSettingsFolder);
            }
            else
            {
                rootNode = repo[RENDARA.FileSystemSettingsFolder, null] as RootNode;
            }
            repo.Open(rootNode);
            SchedulerSettings set = null;
            // On first use the node is created from this instance, so the stored values are the
            // field defaults shown above.
            if (rootNode.Count == 0 || rootNode.Find(n => n.Type == NodeType.SchedulerSettings) == null)
            {
                repo.Create(settingNodeName, this, rootNode);
            }
            // The root is opened a second time after the possible Create, and the setting node is
            // then found from it.
            repo.Open(rootNode);
            settingNode = rootNode.Find(n => n.Type == NodeType.SchedulerSettings);
            // For example, a settings folder of "C:\S\" gives
            // "C:\S\SchedulerAppSettings.scheduler-settings".
            string query = string.Format("{0}{1}.{2}", RENDARA.FileSystemSettingsFolder, settingNodeName, schedulerSettingsExtension);
            set = repo[query, rootNode] as Lib.Configuration.SchedulerSettings;
            // serviceName is not among the copied fields, so it keeps its field default.
            ParseSettings(set, this);
        }
        private void ParseSettings(SchedulerSettings source, SchedulerSettings target)
        {
            target.ExecutionMachine = source.ExecutionMachine;
            target.UseDefaultOutput = source.UseDefaultOutput;
            target.DefaultOutputLocation = source.DefaultOutputLocation;
            target.Sender = source.Sender;
            target.SMTPServer = source.SMTPServer;
            target.SPTPPort = source.SPTPPort;
            target.SMTPUsername = source.SMTPUsername;
            target.SMTPPassword = source.SMTPPassword;
            target.Configured = source.Configured;
            // Collections are assigned by reference, so this instance shares
            // ExecutionMachineCollection and LastSettings with the loaded object.
            target.ExecutionMachineCollection = source.ExecutionMachineCollection;
            target.AllowDataUpload = source.AllowDataUpload;
            target.languageCode = source.languageCode;
            target.LastSettings = source.LastSettings;
            target.SslMode = source.SslMode;
        }

        public System.Boolean HasEmailing()
        {
            // Emailing counts as available only when server, username and password are all
            // non-empty; the port and Sender are not checked.
            return !String.IsNullOrEmpty(SMTPPassword) && !String.IsNullOrEmpty(SMTPServer) && !String.IsNullOrEmpty(SMTPUsername);
        }

        /// <summary>
        /// Null until Init has run.
        /// </summary>
        public NeoRepo Repository
        {
            get
            {
                return repo;
            }
        }

    }
}
