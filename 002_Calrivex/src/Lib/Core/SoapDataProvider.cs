/*
 * Answers element-search requests by unpacking a loosely typed argument array and routing it to
 * OLAP helper queries chosen by the parameter item type and the finder view. Find and FindChildren
 * share the same unpacking and call the same static Find with the instance's connection, which is
 * a new SoapConnection unless one is passed in. Results come back only for OlapConnection
 * instances, and any other connection yields null.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.Mdx.Parameters;

namespace Calrivex.Lib.Core
{
    [Serializable]
    public class SoapDataProvider : BaseDataProvider
    {
        public SoapDataProvider()
        {
            connection = new SoapConnection();
        }
        public SoapDataProvider(IConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Expects at least six arguments in this order: view, function, limit, criteria, item
        /// type, and a pattern given either as a string or as an IOlapElement whose UniqueName is
        /// used; a shorter array or a wrong type in any slot throws.
        /// </summary>
        public override List<ISubParticle> Find(object[] args)
        {
            string searchPattern;
            if (args[5] is string) searchPattern = (string)args[5];
            else searchPattern = ((IOlapElement)args[5]).UniqueName;

            return Find
            (
                connection,
                (ElementFinderView)args[0],
                (ElementFinderFunction)args[1],
                (string)args[2],
                (string)args[3],
                (QueryParameterItemType)args[4],
                searchPattern
            );
        }
        /// <summary>
        /// Same unpacking and same call as Find, so both return identical results for identical
        /// arguments.
        /// </summary>
        public override List<ISubParticle> FindChildren(object[] args)
        {
            string searchPattern;
            if (args[5] is string) searchPattern = (string)args[5];
            else searchPattern = ((IOlapElement)args[5]).UniqueName;

            return Find
            (
                connection,
                (ElementFinderView)args[0],
                (ElementFinderFunction)args[1],
                (string)args[2],
                (string)args[3],
                (QueryParameterItemType)args[4],
                searchPattern
            );
        }

        public static List<ISubParticle> Find(IConnection connection, ElementFinderView view,
            ElementFinderFunction func, string limit, string criteria,
            QueryParameterItemType itemType, string searchPattern)
        {
            // Stays null for non-OLAP connections and for item types not handled below, so callers
            // can receive null rather than an empty list.
            List<ISubParticle> list = null;

            if (connection is OlapConnection)
            {
                OlapConnection conn = (OlapConnection)connection;
                switch (itemType)
                {
                    case QueryParameterItemType.MemberUniqueName:
                    case QueryParameterItemType.ChildMemberUniqueName:
                    case QueryParameterItemType.MeasureUniqueName:
                        // The helper takes criteria before limit, the reverse of this method's
                        // parameter order.
                        list = OlapHelper.List_SearchMembers(searchPattern, func, criteria, limit, conn);
                        break;
                    case QueryParameterItemType.LevelUniqueName:
                        // Level parameters list parent levels only in the Levels view; otherwise
                        // they fall back to the same member search used for member types.
                        if (view == ElementFinderView.Levels)
                            list = OlapHelper.List_GetParentLevelsFromUniqueName(searchPattern, conn);
                        else
                            list = OlapHelper.List_SearchMembers(searchPattern, func, criteria, limit, conn);
                        break;
                }
            }
            else
            {
                switch (itemType)
                {
                    case QueryParameterItemType.MemberUniqueName:
                    case QueryParameterItemType.ChildMemberUniqueName:
                    case QueryParameterItemType.MeasureUniqueName:
                        break;
                    case QueryParameterItemType.LevelUniqueName:
                        break;
                }
            }
            return list;
        }

    }
}
