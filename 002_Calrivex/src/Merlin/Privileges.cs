/*
 * Pairs a node with the user or group that holds rights on it. The rule id and display name are
 * read through the node, so both throw NullReferenceException when Node or its Permissions is
 * null.
 */
using System;

namespace Calrivex.Merlin
{
    public class Privileges
    {
        private Node _node;
        private Guid _privilegeHolder;
        private string _privilegeHolderName;
        /// <summary>
        /// True when PrivilegeHolder is a group id rather than a user id, as Database's privilege
        /// readers set it.
        /// </summary>
        private bool _isGroup;

        public Privileges(Guid privilegeHolder, bool isGroup,Node node,string privilegeHolderName) {
            PrivilegeHolderName = privilegeHolderName;
            PrivilegeHolder = privilegeHolder;
            IsGroup = isGroup;
            this.Node = node;
        }

//  gets the id of privilege
        public Guid Identifier { get { return this.Node.Permissions.RuleId; } }
        public string DisplayName { get { return this.Node.Caption; } }
        public Node Node { get => _node; set => _node = value; }
        public Guid PrivilegeHolder { get => _privilegeHolder; set => _privilegeHolder = value; }
        public string PrivilegeHolderName { get => _privilegeHolderName; set => _privilegeHolderName = value; }
        public bool IsGroup { get => _isGroup; set => _isGroup = value; }
    }
}
