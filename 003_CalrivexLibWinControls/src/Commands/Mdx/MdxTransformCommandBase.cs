using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.WinControls.Commands.Mdx
{
    /// <summary>
    /// Base of the commands that change an analysis's MDX. After Execute, Executable is the
    /// transformed analysis, which OlapCommandHandler queries again at the command's target.
    /// </summary>
    public abstract class MdxTransformCommandBase : CommandBase
    {
        protected IExecutableObject executable;

        public IExecutableObject Executable
        {
            get { return executable; }
            set { executable = value; }
        }
    }
}
