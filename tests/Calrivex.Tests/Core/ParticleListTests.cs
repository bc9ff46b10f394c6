using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using NUnit.Framework;

namespace Calrivex.Tests.Core
{
    [TestFixture]
    public class ParticleListTests
    {
        [Test]
        public void FindsCommandsByKeyAndByIdentification()
        {
            ExecutableCommands commands = new ExecutableCommands();
            LiteralCommand a = new LiteralCommand("a", "A", "first");
            LiteralCommand b = new LiteralCommand("b", "B", "second");
            commands.Add(a);
            commands.Add(b);

            Assert.That(commands["b"], Is.SameAs(b));
            Assert.That(commands["c"], Is.Null);

            // Identities compare by their key text, not by reference.
            IPID sameAsA = new PID(a.Identification.Key);
            Assert.That(commands[sameAsA], Is.SameAs(a));
            Assert.That(commands.GetByOID(sameAsA), Is.SameAs(a));
            Assert.That(commands.Contains(sameAsA), Is.True);
            Assert.That(commands.Contains(PID.NewPID()), Is.False);
        }
    }
}
