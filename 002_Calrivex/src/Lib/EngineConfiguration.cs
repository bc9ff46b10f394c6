using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Orion.Q;

namespace Calrivex.Lib
{
    /// <summary>
    /// What an engine (RENDARA) runs with: the command handler its queue hands commands to, the
    /// notification method and the dispatcher that calls it, the repository, the product's
    /// application settings and where exceptions are logged.
    /// </summary>
    public class EngineConfiguration
    {
        public EngineConfiguration()
        {
            AutoStart = true;
        }

        /// <summary>
        /// When set, Initialize starts the notification thread and the command queue thread.
        /// </summary>
        public bool AutoStart { get; set; }

        public ICommandHandler CommandHandler { get; set; }

        public NotificationDelegate NotificationMethod { get; set; }

        public NotificationDispatcher Notifier { get; set; }

        public IRepositoryEngine Repository { get; set; }

        public ICalrivexApplicationSettings AppSettings { get; set; }

        public string ExceptionLoggingLocalFile { get; set; }

        /// <summary>
        /// Exceptions are sent to the error reporting service only when this is set and
        /// ExceptionLoggingUri names it.
        /// </summary>
        public bool ExceptionLoggingToServerEnabled { get; set; }

        public string ExceptionLoggingUri { get; set; }
    }
}
