using Calrivex.Merlin;
using NUnit.Framework;

namespace Calrivex.Tests
{
    [TestFixture]
    public class RepositoryPasswordTests
    {
        [Test]
        public void HashValidatesOnlyItsOwnPassword()
        {
            string hash = PasswordHash.CreateHash("s3cret");
            Assert.That(hash.Split(':').Length, Is.EqualTo(3));
            Assert.That(PasswordHash.ValidatePassword("s3cret", hash), Is.True);
            Assert.That(PasswordHash.ValidatePassword("S3cret", hash), Is.False);
        }
    }
}
