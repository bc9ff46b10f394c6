using NUnit.Framework;
using System;


namespace Calrivex.Merlin.Tests
{
/// <summary>
/// Test for checking run properly Administrator window functions.
/// </summary>
    class AdminRepositoryShould
    {
        public const string USER_USERNAME = "foo";
        public const string USER_PASSWORD = "bar";

        [Test]
        public void DistinguishAdmin()
        {
            throw new NotImplementedException("zato sto treba connection string, ali ne samo to - ne stalno otvarati nove konekcije");
        }
        [Test]
        public void CreateAndDeleteUser()
        {
            throw new NotImplementedException("zato sto treba connection string, ali ne samo to - ne stalno otvarati nove konekcije");
        }
        [Test]
        public void CreteAndDeleteGourp()
        {
            throw new NotImplementedException("zato sto treba connection string, ali ne samo to - ne stalno otvarati nove konekcije");
        }
        [Test]
        public void SetAndRemovePrivilagesToNodeForGroup()
        {
            throw new NotImplementedException("zato sto treba connection string, ali ne samo to - ne stalno otvarati nove konekcije");
        }
        [Test]
        public void SetAndRemovePrivilagesToNodeForUser()
        {
            throw new NotImplementedException("zato sto treba connection string, ali ne samo to - ne stalno otvarati nove konekcije");
        }        
    }
}
