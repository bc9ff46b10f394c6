using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Core
{
    [System.Serializable]
    public class PID : IPID
    {
        /// <summary>
        /// One shared instance, created once. Any() builds a new instance on every call.
        /// </summary>
        public static PID Empty = PID.Any();

        private string key;

        public PID()
        {
        }

        public PID(object id)
        {
            if (id is string)
            {
                key = (string)id;
            }
            else
            {
                // A null id gives an empty key instead of throwing. Other values are stored as
                // their ToString text.
                key = id == null? string.Empty : id.ToString();
            }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public override string ToString()
        {
            return key;
        }

        /// <summary>
        /// Pretvara prvo u integer, integerom ne može nitko drugi osim drugog PID-a.
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        public static implicit operator int(PID oid)
        {
            // Throws FormatException when the key is not numeric, e.g. Guid text.
            return Convert.ToInt32(oid.Key); // There ca only PID cast to int.
        }

        public static implicit operator string(PID id)
        {
            return id.Key;
        }

        public static implicit operator PID(string id)
        {
            return new PID(id);
        }

        public override bool Equals(Object obj)
        {
            // Only another PID compares by key. Any other object, including an OID with the same
            // key, falls back to reference equality.
            if (obj is PID)
                return key.Equals(((PID)obj).Key);
            else
                return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // A null key hashes to 0, so PID() can go into hashed collections.
            return key != null ? key.GetHashCode() : 0;
        }

        #region IPID Members

        /// <summary>
        /// Vraća prazan PID
        /// </summary>
        /// <returns></returns>
        public static PID Any()
        {
            PID o = new PID(Guid.Empty);
            return o;
        }

        /// <summary>
        /// Vraća novi PID različit od već generiranih
        /// </summary>
        /// <returns></returns>
        public static IPID NewPID()
        {
            // Each call uses a new Guid. Every Lista gets one of these in its field initializer.
            return new PID(Guid.NewGuid());
        }
        #endregion
    }
}
