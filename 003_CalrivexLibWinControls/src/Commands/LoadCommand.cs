using System;
using System.Collections.Generic;
using System.IO;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Extensions.Document;
using Calrivex.Lib.Factory;

namespace Calrivex.Lib.WinControls.Commands
{
    /// <summary>
    /// Loads the documents of one location, or takes one already in memory, and offers them as
    /// ExecuteCommands aimed at the load's target: once the load has succeeded, OlapCommandHandler
    /// queues them into the target window.
    /// </summary>
    [Serializable]
    public class LoadCommand : CommandBase, ILoadCommand<IAnalysisDocumentAC>, IExecutableProvider
    {
        DocumentConfiguration configuration;
        IList<IAnalysisDocumentAC> documents = new List<IAnalysisDocumentAC>();
        IExecutableObject executable;
        bool loaded;

        #region Constructors

        public LoadCommand()
        {
            this.Key = "LoadCommand";
            this.Caption = Language.WINCTRL_LoadCom_Capt;
            this.Description = Language.WINCTRL_LoadCom_Des;
        }

        public LoadCommand(DocumentConfiguration configuration)
            : this()
        {
            this.configuration = configuration;
            if (configuration != null && !string.IsNullOrEmpty(configuration.Location))
                this.Caption = Path.GetFileNameWithoutExtension(configuration.Location);
        }

        /// <summary>
        /// A document already in memory counts as loaded.
        /// </summary>
        public LoadCommand(IAnalysisDocumentAC document)
            : this(document, null)
        {
        }

        public LoadCommand(IAnalysisDocumentAC document, object target)
            : this()
        {
            this.configuration = document.DocumentConfiguration as DocumentConfiguration;
            this.Caption = document.Caption;
            this.target = target;
            documents.Add(document);
            loaded = true;
            CommandStatus = CommandStatusEnum.Executed;
        }

        public static LoadCommand NewLoadCommand(string location)
        {
            return NewLoadCommand(new DocumentConfiguration(String.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), location));
        }

        public static LoadCommand NewLoadCommand(DocumentConfiguration configuration)
        {
            return new LoadCommand(configuration);
        }

        #endregion Constructors

        #region Properties

        public DocumentConfiguration Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }

        public string Location
        {
            get { return configuration != null ? configuration.Location : null; }
        }

        public IList<IAnalysisDocumentAC> Documents
        {
            get { return documents; }
            set { documents = value; }
        }

        /// <summary>
        /// One ExecuteCommand per loaded document, each aimed at this command's target.
        /// </summary>
        public IExecutableObject Executable
        {
            get
            {
                if (executable == null && loaded)
                {
                    ExecuteCommands commands = new ExecuteCommands();
                    foreach (IAnalysisDocumentAC d in documents)
                        if (d is IExecutableObject)
                            commands.Add(new ExecuteCommand((IExecutableObject)d) { Target = this.Target });
                    executable = commands;
                }
                return executable;
            }
            set { executable = value; }
        }

        #endregion Properties

        /// <summary>
        /// Reads the documents from the location: an .analysis file through DocumentFactory, the
        /// CubePlayer formats through CP2FormatLoader. Loading twice reads once.
        /// </summary>
        public void Load()
        {
            if (loaded)
                return;
            CommandStatus = CommandStatusEnum.Executing;
            try
            {
                documents.Clear();
                if (configuration.Location.ToLower().EndsWith(CP2FormatLoader.ADE_EXTENSION_DOT))
                {
                    // A report written on its own (ACDesigner) is read as it is; the analysis
                    // project the program saves (Poly.Save, the file repository) becomes its report.
                    string root;
                    using (System.Xml.XmlReader x = System.Xml.XmlReader.Create(configuration.Location))
                        root = x.MoveToContent() == System.Xml.XmlNodeType.Element ? x.LocalName : null;
                    IAnalysis a = root == Calrivex.XmlSerialization.SerializerSettings.ACDESIGNERROOT
                        ? new DocumentFactory().LoadFromFile(configuration)
                        : new DocumentFactory().LoadReport(configuration);
                    a.DocumentConfiguration = configuration;
                    documents.Add(a);
                }
                else
                {
                    foreach (IAnalysisDocumentAC d in new CP2FormatLoader().Convert(configuration))
                        documents.Add(d);
                }
                loaded = true;
                CommandStatus = CommandStatusEnum.Executed;
            }
            catch
            {
                CommandStatus = CommandStatusEnum.Error;
                throw;
            }
        }

        public override object Execute(object args)
        {
            Execute();
            return Executable;
        }

        public void Execute()
        {
            Load();
        }

        public IExecutableObjectCollection Find(string key)
        {
            ExecutableObjectCollection l = new ExecutableObjectCollection();
            foreach (IAnalysisDocumentAC d in documents)
                if (d.Key == key && d is IExecutableObject)
                    l.Add((IExecutableObject)d);
            return l;
        }

        public void Dispose()
        {
            documents.Clear();
            executable = null;
            target = null;
        }
    }
}
