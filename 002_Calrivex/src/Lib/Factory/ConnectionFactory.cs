/*
 * Wraps connection data in a matching connection object chosen by the data's runtime type: OLAP,
 * SOAP or Microsoft SQL. The connection name becomes both Key and Caption. Any other type, or
 * null, returns null.
 */
using System;

using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;

namespace Calrivex.Lib.Factory
{
    public class ConnectionFactory
    {
        public IConnection NewConnection(String connectionName, IConnectionData cd)
        {
            IConnection c = null;
            if (cd is OlapConnectionData)
            {
                c = new OlapConnection(cd) { Key = connectionName, Caption = connectionName };

            }
            else if (cd is SoapConnectionData)
            {
                c = new SoapConnection(cd) { Key = connectionName, Caption = connectionName };
            }
            else if (cd is MicrosoftSqlConnectionData)
            {
                c = new MicrosoftSqlConnection(cd) { Key = connectionName, Caption = connectionName };
            }
            return c;
        }
    }
}
