/*
 * Runs the repository search stored procedure for a logged-in user and turns the result rows into
 * Node objects. Each constructor first builds a SqlDbSource to log in, by password or by linked
 * Windows account, so a failed login throws before any search can run. It then opens its own
 * Database on the same connection string and copies the resolved username. Search sends fifteen
 * parameters, fourteen filters plus the owner, and reads the columns by position. SearchForType
 * sets only the type filter, and the nodes it returns are constructed with the SqlDbSource.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
namespace Calrivex.Merlin
{
    public class SqlRepositorySeeker
    {
        /// <summary>
        /// Separate from the source's own Database and used only for the search procedure.
        /// </summary>
        Database db;
        string username;
        SqlDbSource source;

        public SqlRepositorySeeker(string connectionString, string repoUsername, string repoPassword)
        {
            try
            {
                source = new SqlDbSource(repoUsername, repoPassword, connectionString);
                db = new Database(connectionString);
                // Taken from the source, so it is the name the login resolved and becomes the
                // @OwnerName filter.
                this.username = source.Username;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Argument order differs from SqlDbSource: the Windows username comes before the domain
        /// here. The bool argument is never read.
        /// </summary>
        public SqlRepositorySeeker(string connectionString, string windowsUsername, string windowsDomain, bool useless)
        {
            try
            {
                // The Windows constructor replaces the source's username with the linked
                // repository account, and that account becomes the search owner.
                source = new SqlDbSource(windowsDomain, windowsUsername, true, connectionString);
                db = new Database(connectionString);
                username = source.Username;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public List<Node> Search(string nameBegins, string nameContains, string nameEnds, string descriptionBegins, string descriptionContains,
            string descriptionEnds, string keyWordContains, string typeContains, string subTypeBegins,
            string subTypeContains, string subTypeEnds, string groupByBegins, 
            string groupByContains, string groupByEnds)
        {
            List<Node> result = new List<Node>();
            // The suffixes A, B and C map to the begins, contains and ends arguments in that
            // order. The keyword parameter's size is 100 * 8, that is 800 characters.
            SqlParameter[] parameters = new SqlParameter[] {
                db.GenParam("@OwnerName", SqlDbType.NVarChar, 256, username),
                db.GenParam("@RepositoryNameA", SqlDbType.NVarChar, 150, nameBegins),
                db.GenParam("@RepositoryNameB", SqlDbType.NVarChar, 150, nameContains),
                db.GenParam("@RepositoryNameC", SqlDbType.NVarChar, 150, nameEnds),
                db.GenParam("@DescriptionA", SqlDbType.NVarChar, 4000, descriptionBegins),
                db.GenParam("@DescriptionB", SqlDbType.NVarChar, 4000, descriptionContains),
                db.GenParam("@DescriptionC", SqlDbType.NVarChar, 4000, descriptionEnds),
                db.GenParam("@KeyWordA", SqlDbType.NVarChar, 100 * 8, keyWordContains),
                db.GenParam("@TypeA",SqlDbType.NVarChar, 64, typeContains),
                db.GenParam("@SubTypeA", SqlDbType.NVarChar, 200, subTypeBegins),
                db.GenParam("@SubTypeB", SqlDbType.NVarChar, 200, subTypeContains),
                db.GenParam("@SubTypeC", SqlDbType.NVarChar, 200, subTypeEnds),
                db.GenParam("@GroupByA", SqlDbType.NVarChar, 200, groupByBegins),
                db.GenParam("@GroupByB", SqlDbType.NVarChar, 200, groupByContains),
                db.GenParam("@GroupByC", SqlDbType.NVarChar, 200, groupByEnds)
            };

            // The result is cast directly to DataTable.
            DataTable retVal = (DataTable)db.ExecStoredProcedure(RepoStores.Search, ExecutionType.Reader, parameters);
            
            foreach (DataRow row in retVal.Rows)
            {
                // Column positions differ from SqlDbSource.GetChildrenOf: 0 identifier, 2 caption,
                // 7 type name, 8 description, 9 keywords, 10 subtype, 11 grouping.
                NodeType type = GetNodeType(row.ItemArray[7] as string);
                string caption = row.ItemArray[2] as string;
                Guid identifier = (Guid)row.ItemArray[0];
                Node child = new Node(caption, type, identifier, source);
                child.Description = (row.ItemArray[8] is DBNull) ? "" : row.ItemArray[8] as string;
                // A DB null keyword column gives an empty array, so callers can iterate without a
                // null check.
                child.KeyWords = (row.ItemArray[9] is DBNull) ? new string[]{} : (row.ItemArray[9] as string).Split(new char[] { ';' });
                child.SubType = (row.ItemArray[10] is DBNull) ? "" : row.ItemArray[10] as string;
                child.GroupingBy=(row.ItemArray[11] is DBNull) ? "" : row.ItemArray[11] as string;
                result.Add(child);
            }
            
            return result;
        }
        public List<Node> SearchForType(string type)
        {
            // Passes the type as the type-contains filter and empty strings for every other
            // filter.
            return Search("", "", "", "", "", "", "", type, "", "", "","","",""); ;
        }
        /// <summary>
        /// Lists fewer names than SqlDbSource.GetNodeType; task and settings names are absent. A
        /// row with such a type, or a null type, throws err_xx519 and aborts the whole search.
        /// </summary>
        private NodeType GetNodeType(string type)
        {
            switch (type)
            {
                case "Folder":
                    return NodeType.Folder;
                case "DynamicDocument":
                    return NodeType.DynamicDocument;
                case "StaticDocument":
                    return NodeType.StaticDocument;
                case "Dashboard":
                    return NodeType.Dashboard;
                case "Designer":
                    return NodeType.Designer;
                case "ControlPanel":
                    return NodeType.ControlPanel;
                case "ABCAnalysis":
                    return NodeType.ABCAnalysis;
                case "Analysis":
                    return NodeType.Analysis;
                case "Connection":
                    return NodeType.Connection;
                case "BipUserSettings":
                    return NodeType.BipUserSettings;
                case "C1ChartConfiguration":
                    return NodeType.C1ChartConfiguration;
                default:
                    throw new Exception("err_xx519");//unknown inserted type
            }
        }
    }
}
