using System.Reflection;
using Calrivex.Merlin;

namespace Calrivex.Lib.Configuration
{
    /// <summary>
    /// Application settings persisted, as SchedulerSettings is, as one node of the file system
    /// settings repository in RENDARA.FileSystemSettingsFolder. The public fields are the stored
    /// values.
    /// </summary>
    public abstract class RepositoryStoredSettings : ICalrivexApplicationSettings
    {
        private NeoRepo repo = null;

        private RootNode rootNode = null;

        private Node settingNode = null;

        /// <summary>
        /// Caption of the settings repository root created when the repository is empty.
        /// </summary>
        protected abstract string RootNodeName { get; }

        /// <summary>
        /// Caption of the node holding these settings.
        /// </summary>
        protected abstract string SettingNodeName { get; }

        protected abstract NodeType SettingNodeType { get; }

        /// <summary>
        /// Nothing is written until Init has succeeded and located the settings node.
        /// </summary>
        public void Save()
        {
            if (repo == null || rootNode == null || settingNode == null) return;
            repo.Update(settingNode, this);
        }

        /// <summary>
        /// Opens or creates the settings repository and its root, ensures a settings node of this
        /// type exists, then loads its values into this instance.
        /// </summary>
        public void Init()
        {
            ISource source = new FileSystemSource(RENDARA.FileSystemSettingsFolder + "Settings.xml");
            RepositorySettings settings = new RepositorySettings(source);
            repo = new NeoRepo(settings);
            if (repo.Settings.Count == 0)
            {
                rootNode = repo.AddFileSystemRoot(RootNodeName, RENDARA.FileSystemSettingsFolder, RENDARA.FileSystemSettingsFolder);
            }
            else
            {
                rootNode = repo[RENDARA.FileSystemSettingsFolder, null] as RootNode;
            }
            repo.Open(rootNode);
            if (rootNode.Count == 0 || rootNode.Find(n => n.Type == SettingNodeType) == null)
            {
                // A freshly created node holds the current values, which are then read back below.
                repo.Create(SettingNodeName, this, rootNode);
            }
            repo.Open(rootNode);
            settingNode = rootNode.Find(n => n.Type == SettingNodeType);
            object stored = repo.Open(settingNode);
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(this, field.GetValue(stored));
            }
        }

        public NeoRepo Repository
        {
            get
            {
                return repo;
            }
        }
    }
}
