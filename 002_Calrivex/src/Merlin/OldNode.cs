/*
 * Holds a flat record of a tree item, with nullable identifier and parent id, an owner id, a
 * caption and a type, and no child collection.
 */
using System;

namespace Calrivex.Merlin
{
    public class OldNode
    {
        /// <summary>
        /// Defaults describe an unnamed folder with no ids and Guid.Empty as owner.
        /// </summary>
        public OldNode()
        {
            Identifier = null;
            Caption = "";
            ParentId = null;
            OwnerId = Guid.Empty;
            Type = NodeType.Folder;
        }

        public OldNode(string name, Guid? id, Guid? parentId, Guid ownerId, NodeType type)
        {
            Identifier = id;
            Caption = name;
            ParentId = parentId;
            OwnerId = ownerId;
            Type = type;
        }

        public Guid? Identifier { get; set; }
        public string Caption { get; set; }
        public Guid? ParentId { get; set; }
        public Guid OwnerId { get; set; }
        public NodeType Type { get; set; }
        /// <summary>
        /// Neither constructor sets Path, so it stays null until assigned.
        /// </summary>
        public string Path { get; set; }
    }
}
