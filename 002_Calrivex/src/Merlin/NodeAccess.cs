/*
 * Holds one pairing of an access rule id with read, write and delete flags. The constructor sets
 * all four, and plain properties let them change afterwards. RepositoryAdministration forwards an
 * instance when it grants report access to a user or group.
 */
using System;

namespace Calrivex.Merlin
{
    /// <summary>
    /// This class associates the access rule id with the node and says what type of operations is available for that pairing.
    /// </summary>
    public class NodeAccess
    {
        private bool _read;
        private bool _write;
        private bool _delete;
        private Guid _ruleId;

        /// <summary>
        /// Arguments map in order: id to RuleId, r to Read, w to Write and d to Delete.
        /// </summary>
        public NodeAccess(System.Guid id, bool r, bool w, bool d)
        {
            RuleId = id;
            Read = r;
            Write = w;
            Delete = d;
        }

        public Guid RuleId
        {
            get { return _ruleId; }
            set { _ruleId = value; }
        }
        public bool Read
        {
            get { return _read; }
            set { _read = value; }
        }
        public bool Write
        {
            get { return _write; }
            set { _write = value; }
        }
        public bool Delete
        {
            get { return _delete; }
            set { _delete = value; }
        }
    }

}
