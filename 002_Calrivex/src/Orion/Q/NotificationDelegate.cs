/*
 * Callback signature that receives one sub-particle as a notification.
 */
using Calrivex.Lib.Core;

namespace Calrivex.Orion.Q {
    public delegate void NotificationDelegate(ISubParticle note);
}
