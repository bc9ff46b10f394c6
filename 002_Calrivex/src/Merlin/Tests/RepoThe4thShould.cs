/*
 * Declares an empty test class with no tests or members.
 */
using Calrivex.Lib;
using Calrivex.Lib.Objects;
using NUnit.Framework;

namespace Calrivex.Merlin.Tests
{
    class RepoThe4thShould
    {
    }
}
