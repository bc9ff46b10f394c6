/*
 * Abstract base for executable commands that holds a Target object and a status. Setting
 * CommandStatus raises a property-changed notification under the name "Status".
 */
using System;

namespace Calrivex.Lib.Extensions
{
    [Serializable]
    abstract public class CommandBase :
        Core.Particle, IExecutableCommand
    {
        protected object target;
        protected CommandStatusEnum status;

        public abstract object Execute(object args);

        public object Target
        {
            get { return target; }
            set { target = value; }
        }

        public CommandStatusEnum CommandStatus
        {
            get { return status; }
            set { status = value; OnPropertyChanged("Status"); }
        }
    }
}
