/*
 * Wraps an analysis as an executable command with an edit caption. It holds the analysis, a viewer
 * as Target and the requested designer/editor window state. The constructor replaces the default
 * "EditCommand" key with the analysis's own Key and Identification.Key, so the command is found
 * under the analysis's identity. Find searches from that analysis through ExecutableFinder.
 */
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Commands.Mdx
{
    public class DesignCommand : CommandBase, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider
    {
        DesignerAndEditorEnum windowState;

        public DesignerAndEditorEnum DesignerWindowState
        {
            get { return windowState; }
            set { windowState = value; }
        }



        protected IAnalysis analysis;
        public DesignCommand(IAnalysis r, object viewer)
            : this(r, viewer, DesignerAndEditorEnum.Automatic)
        {
        }

        public DesignCommand(IAnalysis r, object viewer, DesignerAndEditorEnum windowState)
        {
            Key = "EditCommand";
            Caption = Calrivex.i18n.Language.GLBL_Edit;
            Description = Calrivex.i18n.Language.GLBL_Edit;
            analysis = r;
            // r must not be null, since its Key is read here.
            this.Key = r.Key;
            this.Identification.Key = r.Identification.Key;
            Target = viewer;
            this.windowState = windowState;

        }

        #region IExecutableProvider Members

        public IExecutableObject Executable
        {
            get
            {
                return analysis;
            }
            set
            {
                // Assigning through Executable casts to IAnalysis, so a non-analysis value throws;
                // unlike the Analysis setter, it leaves Key unchanged.
                analysis = (IAnalysis)value;
            }
        }

        #endregion

        #region Properties

        public IAnalysis Analysis
        {
            get { return analysis; }
            set
            {
                analysis = value;
                this.Key = analysis.Key;
            }
        }


        #endregion

        /// <summary>
        /// The args are ignored; the call forwards to the parameterless Execute and always returns
        /// null.
        /// </summary>
        public override object Execute(object args)
        {

            Execute();
           
            return null;

        }

        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(Executable, key);
        }

        #region IExecute Members

        public void Execute()
        {
        }

        #endregion
    }
}
