using System;

namespace Calrivex.Merlin
{
    /// <summary>
    /// A repository group. Serializable because BipUserSettings holds a list of them.
    /// </summary>
    [Serializable]
    public class Role
    {
        public Guid IdRole { get; set; }
        public string RoleName { get; set; }
    }
}
