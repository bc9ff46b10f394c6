using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Data provider over a MicrosoftSqlConnection: Execute runs the query text on the database
    /// and returns a DataTableDataSource. A relational source has no members to find, so Find and
    /// FindChildren are not supported.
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
            throw new NotSupportedException();
        }

        public override List<ISubParticle> FindChildren(object[] args)
        {
            throw new NotSupportedException();
        }
    }
}
