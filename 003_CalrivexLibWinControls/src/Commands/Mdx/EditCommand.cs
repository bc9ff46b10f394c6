/*
 * Holds an analysis, a viewer kept as Target, and a requested editor window state. The constructor
 * replaces the default key with the analysis's own key and copies its identification key.
 * Execute(object) calls the parameterless Execute and returns null.
 */
using Calrivex.i18n;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Core;

using Calrivex.Orion;


namespace Calrivex.Lib.WinControls.Commands.Mdx
{
    public class EditCommand: CommandBase, IExecutableProvider
    {
        DesignerAndEditorEnum editorWindowState;
        protected IAnalysis analysis;

        /// <summary>
        /// The window state defaults to Automatic.
        /// </summary>
        public EditCommand(IAnalysis r, object viewer)
            : this(r, viewer, DesignerAndEditorEnum.Automatic)
        {
        }

        public EditCommand(IAnalysis r, object viewer, DesignerAndEditorEnum editorWindowState)
        {
            this.Key = "EditCommand";
            this.Caption = Language.GLBL_Edit;
            this.Description = Language.GLBL_Edit;

            analysis = r;
            // This overwrites the fixed key set just above; r must be an ISubParticle and an IOID,
            // or the casts throw.
            this.Key = ((ISubParticle)r).Key;
            this.Identification.Key = ((IOID)r).Identification.Key;
            this.Target = viewer;
            this.editorWindowState = editorWindowState;
        }

        public DesignerAndEditorEnum EditorWindowState
        {
            get { return editorWindowState; }
            set { editorWindowState = value; }
        }



        #region IExecutableProvider

        public IExecutableObject Executable
        {
            get { return analysis;}
            set { analysis = (IAnalysis)value; }
        }

        public IAnalysis Analysis{
            get { return analysis; }
            // Setting Analysis also updates Key, while setting Executable changes only the field.
            set { analysis = value; this.Key = (analysis as ISubParticle).Key; }
        }

        #endregion

        #region IExecutableObject Members

        public override object Execute(object args)
        {
            Execute();
            return null;
        }

        public void Execute() {
        }

        #endregion

        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(Executable, key);
        }
    }
}
