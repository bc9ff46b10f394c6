/*
 * Ties a query parameter to the executable object that owns it, so the command can take that
 * object's place in lookups by key. Building it from a parameter takes the parameter's Parent as
 * the executable. The overload with a document window also records that window as Target. Find
 * then searches from whatever Executable currently holds.
 */
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Commands
{
    public class ChangeParameterCommand : CommandBase, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider
    {
        private IQueryParameter parameter;
        internal IExecutableObject executable;

        public ChangeParameterCommand()
        {
            Key = "ChangeParameterCommand";
            Caption = i18n.Language.WINCTRL_ChngParamCom_Capt;
            Description = i18n.Language.WINCTRL_ChngParamCom_Des;
        }

        public ChangeParameterCommand(IQueryParameter p)
        {
            this.parameter = p;
            // p must not be null, since its Parent is read here; a later Parameter assignment does
            // not change Executable.
            this.executable = p.Parent;
        }

        public ChangeParameterCommand(IQueryParameter p, Orion.Documents.IDocumentWindow target)
            : this(p)
        {
            Target = target;
        }

        #region Properties
        public IQueryParameter Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }
        #endregion

        public override object Execute(object args)
        {
            return null;
        }

        #region IExecutableProvider Members

        public Core.IExecutableObject Executable
        {
            get
            {
                return executable;
            }
            set
            {
                executable = value;
            }
        }

        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(Executable, key);
        }

        #region IExecute Members

        public void Execute()
        {
            // Forwards with null args, so callers of either overload take the same path.
            Execute(null);
        }

        #endregion
        #endregion
    }
}
