using System;
using System.Collections.Generic;
using System.Linq;

namespace Calrivex.Merlin
{
    /// <summary>
    /// This is the older node source, working on Node2 items. Content is passed as an untyped
    /// object, so each implementation decides what it accepts. GetChildrenOf returns an empty list,
    /// never null, when there are no children.
    /// </summary>
    public interface IOldSource
    {
        /// <summary>
        /// Creates a new instance of the node
        /// </summary>
        /// <param name="node">The node to be created</param>
        /// <returns>True on success, false otherwise</returns>
        Boolean Create(Node2 node, Object content);

        /// <summary>
        /// Replaces the node's content. Returns false on failure.
        /// </summary>
        Boolean Alter(Node2 node, Object content);

        /// <summary>
        /// Returns the stored content as an object, which the caller must cast.
        /// </summary>
        Object GetContentOf(Node2 node);

        /// <summary>
        /// Gets children nodes from the source
        /// </summary>
        /// <param name="node">Parent node for the entire enumeration</param>
        /// <returns>A list of nodes, empty if there are no children</returns>
        List<Node2> GetChildrenOf(Node2 node);

        /// <summary>
        /// Delete indicated node
        /// </summary>
        /// <param name="node">Node to delete</param>
        /// <returns>True on success, false otherwise</returns>
        Boolean Delete(Node2 node);
    }
}
