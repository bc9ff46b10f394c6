using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using NUnit.Framework;

namespace Calrivex.Tests.Core
{
    /// <summary>
    /// The engine started as the Analysis Center starts it: RENDARA.Start with a command handler and
    /// a notification method (its settings and repository live in the user's CPBIS folder).
    /// </summary>
    [TestFixture]
    public class RendaraTests
    {
        private class RecordingHandler : List<ICommandHandler>, ICommandHandler
        {
            public readonly List<IExecutableCommand> Handled = new List<IExecutableCommand>();

            public bool HandleCommand(IExecutableCommand cmd)
            {
                Handled.Add(cmd);
                return true;
            }
        }

        [TearDown]
        public void StopEngine()
        {
            RENDARA.Stop();
        }

        [Test]
        public void RunsEnqueuedCommandsAndNotifiesTheirCompletion()
        {
            RecordingHandler handler = new RecordingHandler();
            ManualResetEvent notified = new ManualResetEvent(false);
            ISubParticle note = null;

            RENDARA.Start(handler, n => { note = n; notified.Set(); });
            Assert.That(RENDARA.Instance.ActiveConfiguration.AppSettings, Is.InstanceOf<ACSettings>());

            LiteralCommand cmd = new LiteralCommand("refresh", "Refresh", "Refresh the report");
            RENDARA.Enqueue(cmd);

            Assert.That(notified.WaitOne(10000), Is.True);
            Assert.That(handler.Handled, Is.EqualTo(new[] { cmd }));
            Assert.That(note, Is.InstanceOf<ExecutionCompletedCommand>());
            Assert.That(((ExecutionCompletedCommand)note).ExecutionResult, Is.EqualTo(true));
            Assert.That(() => RENDARA.Start(handler, n => { }), Throws.Exception);
        }

        [Test]
        public void DispatchedExceptionIsLoggedInTheLogsFolderAndRethrownWithoutAnEngine()
        {
            string message = "dispatch test " + Guid.NewGuid();

            Assert.That(() => RENDARA.DispatchException(new InvalidOperationException(message)),
                Throws.InvalidOperationException.With.Message.EqualTo(message));
            RENDARA.DispatchException(new UserException(new Exception("not logged " + message)), false);

            string log = File.ReadAllText(RENDARA.BaseFolder + "logs\\Errors.log");
            Assert.That(log, Does.Contain("System.InvalidOperationException: " + message));
            Assert.That(log, Does.Not.Contain("not logged " + message));
        }
    }
}
