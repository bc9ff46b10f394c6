using Calrivex.Lib;
using Calrivex.Lib.Objects;
using Calrivex.Syqlon;
using NUnit.Framework;
using Calrivex.Data.Schema;

namespace Calrivex.Merlin.Tests
{
    /// <summary>
    /// Empty fixture with no tests.
    /// </summary>
    class RepoThe4thShould
    {
    }
}
