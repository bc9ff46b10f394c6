/*
 * Application extension that is initialized with an IApplication, can be quit, and carries its
 * commands and an AutoInit flag.
 */
using Calrivex.Lib.Core;
using Calrivex.Orion.App;

namespace Calrivex.Lib.Extensions
{    
    public interface IExtension : IParticle
    {
        void Quit();
        bool Initialize(IApplication app);
        bool AutoInit { get; set; }
        IExecutableCommands Commands { get; set; }
    }
}
