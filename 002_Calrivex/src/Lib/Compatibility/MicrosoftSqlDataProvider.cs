using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Runs a document's query on a SQL Server connection (MicrosoftSqlConnection). A plain table
    /// result has no members to find.
    /// </summary>
    [Serializable]
    public class MicrosoftSqlDataProvider : BaseDataProvider
    {
        public MicrosoftSqlDataProvider(MicrosoftSqlConnection connection)
        {
            this.connection = connection;
        }

        public override List<ISubParticle> Find(object[] args)
        {
            return new List<ISubParticle>();
        }

        public override List<ISubParticle> FindChildren(object[] args)
        {
            return new List<ISubParticle>();
        }
    }
}
