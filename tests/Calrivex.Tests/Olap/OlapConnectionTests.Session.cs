using System.Data;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap;
using NUnit.Framework;

namespace Calrivex.Tests.Olap
{
    public partial class OlapConnectionTests
    {
        /// <summary>
        /// A connection closed with its session kept opens again after the server has ended that
        /// session: it starts a new session instead of failing on the cached one.
        /// </summary>
        [Test]
        public void OlapConnectionReopensWithANewSessionWhenItsSessionHasEnded()
        {
            OlapConnection c = (OlapConnection)new ConnectionFactory().NewConnection("adomd", OlapServerFixture.AdomdData());
            try
            {
                Assert.That(c.OpenConnection(), Is.True);
                string ended = c.SessionID;
                c.Close();

                // Another connection joins the session and ends it, as the server ends an idle one.
                OlapConnection other = (OlapConnection)new ConnectionFactory().NewConnection("adomd", OlapServerFixture.AdomdData());
                other.SessionID = ended;
                Assert.That(other.OpenConnection(), Is.True);
                other.Dispose();

                Assert.That(c.OpenConnection(), Is.True);
                Assert.That(c.State, Is.EqualTo(ConnectionState.Open));
                Assert.That(c.SessionID, Is.Not.Empty.And.Not.EqualTo(ended));
            }
            finally
            {
                c.Dispose();
            }
        }
    }
}
