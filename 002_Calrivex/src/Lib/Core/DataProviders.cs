/*
 * Runs MDX queries and looks up OLAP metadata through an IConnection held by a provider object.
 * BaseDataProvider.Execute sends the query to the connection, times and logs it, builds a query
 * structure for the returned data source, and keeps that source in a field until Dispose. Any
 * failure reaches the caller as a QueryExecutionException that carries the query text. Schema
 * calls pass straight to the connection. ADOMDDataProvider unpacks positional argument arrays for
 * element searches and forwards them to OlapHelper, but only when the connection is an
 * OlapConnection; for other connections the searches return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.Core.Parameters;
using System.Data;
using Calrivex.Merlin;
using System.Diagnostics;

namespace Calrivex.Lib.Core
{
    [Serializable]
    public abstract class BaseDataProvider : IDataProvider
    {
        protected IConnection connection;
        /// <summary>
        /// Excluded from serialization, so a deserialized provider holds no data source until the
        /// next Execute.
        /// </summary>
        [NonSerialized]
        protected IDataSource dataSource;

        public IConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// Disposes the connection and the data source kept from the last Execute; either one is
        /// skipped when null.
        /// </summary>
        public void Dispose()
        {
            if (Connection != null)
                Connection.Dispose();

            if (dataSource != null && dataSource != null)
                dataSource.Dispose();
        }

        /// <summary>
        /// Accepts only commands that implement IMDX; any other command makes the cast throw
        /// InvalidCastException before anything runs.
        /// </summary>
        public IDataSource Execute(IQueryCommand cmd)
        {
            dataSource = this.Execute((IMDX)cmd);

            return dataSource;
        }

        /// <summary>
        /// Executes the specified mdx.
        /// </summary>
        /// <param name="mdx">The mdx.</param>
        /// <returns></returns>
        /// <exception cref="QueryExecutionException">If the execution fails. The actual exception thrown from an adapter can be accessed via <see cref="QueryExecutionException.InnerException"/></exception>
        public IDataSource Execute(IMDX mdx)
        {
            // Times the whole call, failures included; the finally block prints this duration to
            // the debug output.
            var t = new HPC();
            t.Start();
            Debug.Print(GetType().Name + "#" + GetHashCode() + ": is starting execution.");

            try
            {
                Debug.Print(GetType().Name + "#" + GetHashCode() + ": executing " + mdx.GetType() + "#" + mdx.GetHashCode() + " [" + this.connection.ConnectionString + "]:\r\n--MDX START--\r\n" + mdx.Code + "\r\n--MDX END--");
                // Holds the adapter error so the failure can be logged with its elapsed time
                // before it is thrown again.
                Exception e = null;

                var sw = new HPC();
                sw.Start();
                Utility.Log("{0}#{1}: Starting execution on {2}#{3}.", GetType().Name, GetHashCode(), connection.GetType().Name, connection.GetHashCode());
                try
                {
                    dataSource = Connection.Execute(mdx);
                }
                catch (Exception ex)
                {
                    e = ex;
                }

                sw.Stop();

                // On success the query structure is then built from the connection, query and
                // result; an error there is also wrapped by the outer catch.
                if (e == null)
                    Utility.Log("{0}#{1}: Execution on {2}#{3} completed in {4}.", GetType().Name, GetHashCode(), connection.GetType().Name, connection.GetHashCode(), sw.Duration);
                else
                {
                    Utility.Log("{0}#{1}: FAILED execution on {2}#{3} after {4}.", GetType().Name, GetHashCode(), connection.GetType().Name, connection.GetHashCode(), sw.Duration);
                    // Rethrown here so the outer catch wraps it into a QueryExecutionException
                    // whose InnerException is the adapter error.
                    throw e;
                }

                //Award the datasourc's querystructure!
                new QueryStructureFactory().CreateQueryStructure(connection, mdx, dataSource);
            }
            catch (System.Threading.ThreadAbortException te)
            {
                // A thread abort closes the connection forcibly and becomes a
                // QueryExecutionException whose message is "Canceled." followed by the query.
                Utility.Log("{0}#{1}: Closing connection due to ThreadAbortException.", GetType().Name, GetHashCode().ToString());
                // Errors while closing are ignored, including a failed cast when the connection is
                // not an OlapConnection, so the cancellation exception is still thrown.
                try
                {
                    //It fails  on dataSource.Close(true) in some cases IGNORE
                    ((OlapConnection)connection).Close(true);
                }
                catch
                {
                }

                throw new QueryExecutionException("Canceled.\r\nQuery:\r\n" + (mdx != null ? mdx.Code : "MDX IS NULL"), te);
            }
            catch (Exception e)
            {
                // The message joins Utility.EMSG of the error with the query code, or the text MDX
                // IS NULL when no query was given.
                string msg = Utility.EMSG(e, false) + "\r\nQuery:\r\n" + (mdx != null ? mdx.Code : "MDX IS NULL");
                throw new QueryExecutionException(msg, e);
            }
            finally
            {
                t.Stop();
                Debug.Print(GetType().Name + "#" + GetHashCode() + ":  finished in " + t.Duration.ToString() + ".");
            }

            // Reached only on success and returns the object kept in the field, which Dispose will
            // dispose unless a later Execute replaces it.
            return this.dataSource;
        }

        #region ISchemaProvider Members

        /// <summary>
        /// Schema members forward to the connection without caching, so Connection must be set.
        /// </summary>
        public System.Data.DataSet Schema
        {
            get { return Connection.Schema; }
        }


        public System.Data.DataSet GetSchemaDataSet()
        {
            return Connection.GetSchemaDataSet();
        }

        public System.Data.DataTable GetSchemaTable(object[] args)
        {
            return Connection.GetSchemaTable(args);
        }

        #endregion

        #region IDataProvider Members


        public abstract List<ISubParticle> Find(object[] args);

        public abstract List<ISubParticle> FindChildren(object[] args);

        #endregion
    }

    [Serializable]
    public class ADOMDDataProvider : BaseDataProvider
    {
        /// <summary>
        /// Starts with a new OlapConnection, so the static searches take the OLAP branch.
        /// </summary>
        public ADOMDDataProvider()
        {
            connection = new OlapConnection();
        }

        public ADOMDDataProvider(IConnection connection)
        {
            this.connection = connection;
        }

        #region IDataProvider Members

        /// <summary>
        /// Finds the specified args.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns>The item as ADOMD schema object.</returns>
        /// <remarks>The following signature (aka position of args).
        /// object[] args = ( View ,(int)Function ,(string)Limit ,(string)SearchValue ,(int)Type ,(string)Limiter )
        /// </remarks>
        public override List<ISubParticle> Find(object[] args)
        {
            string s = null;
            // The sixth entry may be a string or an IOlapElement, whose UniqueName is used; null
            // leaves the pattern null. The array needs at least six entries.
            if (args[5] != null)
            {
                if (args[5] is string)
                    s = (string)args[5];
                else
                    s = ((IOlapElement)args[5]).UniqueName;
            }

            // Entries map by position, e.g. { view, function, "50", "Sales", MemberUniqueName,
            // "[Date]" } searches members with limit "50", criteria "Sales" and pattern "[Date]".
            return Find(connection, (ElementFinderView)args[0], (ElementFinderFunction)args[1],
                (string)args[2], (string)args[3], (QueryParameterItemType)args[4], s);
        }

        /// <summary>
        /// Finds the children.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        /// <remarks>The following signature (aka position of args).
        /// object[] args = ( View ,(int)Function ,(string)Limit ,(string)SearchValue ,(int)Type ,(string)Limiter )
        /// </remarks>
        public override List<ISubParticle> FindChildren(object[] args)
        {
            // Unpacks the same layout as Find; for OLAP connections the children search then
            // ignores view and item type.
            string s = null;
            if (args[5] != null)
            {
                if (args[5] is string)
                    s = (string)args[5];
                else
                    s = ((IOlapElement)args[5]).UniqueName;
            }

            return FindChildren(connection, (ElementFinderView)args[0], (ElementFinderFunction)args[1],
                    (string)args[2], (string)args[3], (QueryParameterItemType)args[4], s);
        }


        #endregion

        #region "with check for OlapConnection"

        //This is merly a temporary solution until CalrivexRNC or other technology provides
        //better ADOMD-independet approaches
        public static List<ISubParticle> Find(IConnection connection, ElementFinderView view, ElementFinderFunction func, string limit, string criteria, QueryParameterItemType itemType, string searchPattern)
        {
            List<ISubParticle> l = null;

            // Only an OlapConnection can produce a list; the other branch matches item types but
            // assigns nothing, so it returns null.
            if (connection is OlapConnection) //ADOMD.NET Connection
            {
                OlapConnection oc = (OlapConnection)connection;
                switch (itemType)
                {
                    case QueryParameterItemType.MemberUniqueName://u only this
                    case QueryParameterItemType.ChildMemberUniqueName:
                    case QueryParameterItemType.MeasureUniqueName:
                        l = OlapHelper.List_SearchMembers(searchPattern, func, criteria, limit, oc);
                        break;
                    case QueryParameterItemType.LevelUniqueName:
                        // Levels with the Levels view list the parent levels of the pattern's
                        // unique name; any other view falls back to the member search.
                        if (view == ElementFinderView.Levels)
                            l = OlapHelper.List_GetParentLevelsFromUniqueName(searchPattern, oc);
                        else
                            l = OlapHelper.List_SearchMembers(searchPattern, func, criteria, limit, oc);
                        break;
                    // These item types run no search and leave the result null, which callers must
                    // handle.
                    case QueryParameterItemType.MemberPropertyValue:
                        break;
                    case QueryParameterItemType.MemberPropertyUniqueName:
                        break;
                    case QueryParameterItemType.DimensionUniqueName:
                        break;
                    case QueryParameterItemType.CubeName:
                        break;
                    case QueryParameterItemType.HierarchyUniqueName:
                        break;
                    case QueryParameterItemType.DatabaseName:
                        break;
                    case QueryParameterItemType.ServerSetUniqueName:
                        break;
                }
            }
            else
            {
                switch (itemType)
                {
                    case QueryParameterItemType.MemberUniqueName://u only this
                    case QueryParameterItemType.ChildMemberUniqueName:
                    case QueryParameterItemType.MeasureUniqueName:
                        //members
                        break;
                    case QueryParameterItemType.LevelUniqueName:
                        //levels
                        break;
                }
            }

            return l;
        }


        public static List<ISubParticle> FindChildren(IConnection connection, ElementFinderView view, ElementFinderFunction func, string limit, string criteria, QueryParameterItemType itemType, string searchPattern)
        {
            List<ISubParticle> l = null;

            if (connection is OlapConnection)
            {
                OlapConnection oc = (OlapConnection)connection;
                l = OlapHelper.List_SearchChildren(searchPattern, func, criteria, limit, oc);
            }
            else
            {
                switch (itemType)
                {
                    case QueryParameterItemType.MemberUniqueName://u only this
                    case QueryParameterItemType.ChildMemberUniqueName:
                    case QueryParameterItemType.MeasureUniqueName:
                        //members
                        break;
                    case QueryParameterItemType.LevelUniqueName:
                        //levels
                        break;
                }
            }

            return l;
        }

        #endregion
    }

    /// <summary>
    /// Execute puts the query text in the message and the original error in InnerException.
    /// </summary>
    [Serializable]
    public class QueryExecutionException: Exception
    {

        public QueryExecutionException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
