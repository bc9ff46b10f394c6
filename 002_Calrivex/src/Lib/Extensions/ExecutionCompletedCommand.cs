/*
 * Records a finished command together with its result and a duration, and exposes them through the
 * executable-provider members.
 */
using System;

namespace Calrivex.Lib.Extensions
{
    public class ExecutionCompletedCommand :
        CommandBase, Core.IExecutableProvider
    {
        public double Duration;

        private IExecutableCommand executable;
        private object executionResult;
    
        public ExecutionCompletedCommand(IExecutableCommand cmd, object executionResult,
            double duration)
            : base()
        {
            this.executionResult = executionResult;
            executable = cmd;
            Duration = duration;
        }

        /// <summary>
        /// Runs the parameterless Execute, which does nothing, and returns true regardless of args.
        /// </summary>
        public override object Execute(object args)
        {
            Execute();
            return true;
        }

        /// <summary>
        /// The getter casts the stored command to Core.IExecutableObject, and the setter casts back
        /// to IExecutableCommand. An object that implements only one of the two interfaces throws
        /// InvalidCastException.
        /// </summary>
        public Core.IExecutableObject Executable
        {
            get
            {
                return (Core.IExecutableObject)executable;
            }
            set
            {
                executable = (IExecutableCommand)value;
            }
        }

        public object ExecutionResult
        {
            get
            {
                return executionResult;
            }
            set
            {
                executionResult = value;
            }
        }

        public Core.IExecutableObjectCollection Find(string key)
        {
            throw new NotImplementedException();
        }

        public void Execute()
        {
        }
    }
}
