using Calrivex.Lib.Expressions;
using NUnit.Framework;

namespace Calrivex.Tests.Expressions
{
    public partial class MdxParserTests
    {
        [Test]
        public void ParameterUsedTwiceInADefaultIsNoLoop()
        {
            var cpmdx = new CPMDX();
            cpmdx.Load("CP_MDX @Cube AS STRING = [Sales], @M AS STRING = [Measures].[X], @Set AS SET = {@M, @M} AS SELECT @Set ON 0 FROM @Cube");

            Assert.That(cpmdx.DocumentRuleSet.Messages, Is.Empty);
            Assert.That(cpmdx.CompiledDocument.Value, Is.EqualTo("SELECT {[Measures].[X], [Measures].[X]} ON 0 FROM [Sales]"));
        }
    }
}
