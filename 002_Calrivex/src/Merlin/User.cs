using System;
using System.Collections.Generic;

namespace Calrivex.Merlin
{
    /// <summary>
    /// A repository user as Database.GetAllUsers reads it, with the groups it belongs to.
    /// </summary>
    [Serializable]
    public class User
    {
        public Guid IdUser { get; set; }
        public string UserName { get; set; }
        public bool IsDissabled { get; set; }
        public string WindowsUsername { get; set; }
        public string WindowsDomain { get; set; }
        public List<Role> UserGroups { get; set; }
    }
}
