using System;
using System.Linq;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Representing implementation of classic source despite any possible
    /// implementation of SourceProvider ISource properties Source
    /// </summary>
    public interface ISource
    {
        /// <summary>
        /// Creates a new instance of the node
        /// </summary>
        /// <param name="node">The node to be created</param>
        /// <returns>True on success, false otherwise</returns>
        bool Create(Node parent, Node node, object content);

        /// <summary>
        /// Unlike Create, this takes no parent node and updates the node in place. Returns false on
        /// failure.
        /// </summary>
        bool Alter(Node node, object content);

        /// <summary>
        /// Returns untyped content, and the caller casts it to the type of the node. GetAsString
        /// gives the raw string form of the same node. Note that GetChildrenOf returns a single
        /// Node, not a list, so any children are presumably reached through that node.
        /// CreateWithString takes the node first and the parent second, the reverse of Create. The
        /// settings methods work on the whole repository, not on one node.
        /// </summary>
        Object GetContentOf(Node node);

        /// <summary>
        /// Gets children nodes from the source
        /// </summary>
        /// <param name="node">Parent node for the entire enumeration</param>
        /// <returns>A list of nodes, empty if there are no children</returns>
        Node GetChildrenOf(Node node);

        /// <summary>
        /// Delete indicated node
        /// </summary>
        /// <param name="node">Node to delete</param>
        /// <returns>True on success, false otherwise</returns>
        bool Delete(Node node);

        /// <summary>
        /// Gets settings from repository
        /// </summary>
        /// <returns>Settings object</returns>
        RepositorySettings GetSettings();

        /// <summary>
        /// Saves repository settings
        /// </summary>
        /// <param name="settings">Settings to save</param>
        void SaveSettings(RepositorySettings settings);

        /// <summary>
        /// Tests if a node has children
        /// </summary>
        /// <param name="node">Parent node in question</param>
        /// <returns>True is node has children, false otherwise</returns>
        bool HasChildren(Node node);

        /// <summary>
        /// Creates a new child of parent node with given content
        /// </summary>
        /// <param name="node">New child node</param>
        /// <param name="parent">Parent node</param>
        /// <param name="content">Root content to be persisted</param>
        /// <param name="type">Type of content to save</param>
        /// <returns>True on success, false otherwise</returns>
        bool CreateWithString(Node node, Node parent, string content, NodeType type);

        /// <summary>
        /// Gets raw string for the node given
        /// </summary>
        /// <param name="node">Node in question</param>
        /// <returns>String content</returns>
        StringedContent GetAsString(Node node);
    }
}
