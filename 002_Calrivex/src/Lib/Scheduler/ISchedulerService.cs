/*
 * A WCF service contract whose operations each carry [OperationContract]. Three setters choose the
 * storage source (SQL, WebDAV or file system), and the remaining operations create, alter, read,
 * delete and check nodes by string id. A NodeType picks the kind of node that gets created.
 */
using System.ServiceModel;
using Calrivex.Merlin;

namespace Calrivex.Lib.Scheduler
{
    [ServiceContract]
    public interface ISchedulerService
    {
        [OperationContract]
        void SetServiceSourceSql(string connectionString, string username, string password);

        [OperationContract]
        void SetServiceSourceWebDav(string address, string windowsUsername, string windowsPassword, string windowsDomain);

        [OperationContract]
        void SetServiceSourceFileSystem(string path, string settingPath);





        [OperationContract]
        bool Create(string parentId, string caption, string stringContent, NodeType type);

        /// <summary>
        /// Callers that leave out path or content send empty strings.
        /// </summary>
        [OperationContract]
        bool Alter(string nodeId, string caption, string path = "", string content = "");

        [OperationContract]
        string GetContentOf(string nodeId);

        [OperationContract]
        bool Delete(string nodeId);

        [OperationContract]
        bool HasChildren(string nodeId);

        /// <summary>
        /// The parameters match those of Create exactly.
        /// </summary>
        [OperationContract]
        bool CreateWithString(string parentId, string caption, string stringContent, NodeType type);

        [OperationContract]
        string GetAsString(string nodeId);
    }
}
