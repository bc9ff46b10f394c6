using System;
using System.ComponentModel;

namespace Calrivex.Licensing
{
    /// <summary>
    /// Thrown by validation when the licence is a trial licence whose time has run out.
    /// </summary>
    public class TrialLicenseException : LicenseException
    {
        public TrialLicenseException(Type type, object instance)
            : base(type, instance, "The trial licence has expired.")
        {
        }
    }
}
