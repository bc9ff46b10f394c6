/*
 * Identifies an object by a string key, made from any value's text or from a Guid. Equals compares
 * the key with the Key of any IPID, and GetHashCode hashes the same string, so equal OIDs hash
 * alike. Any gives a key made from Guid.Empty, and NewOID gives a fresh Guid key on each call.
 */
using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{
    [System.Serializable]
    public class OID : IPID
    {
        public static OID Empty = OID.Any();

        private string jedinstvenaOznaka;

        public OID()
        {
        }

        /// <summary>
        /// Strings are kept as they are, and other values are stored as their ToString text, so id
        /// must not be null here.
        /// </summary>
        public OID(object id)
        {
            if (id is string)
            {
                this.jedinstvenaOznaka = (string)id;
            }
            else
            {
                this.jedinstvenaOznaka = id.ToString();
            }
        }

        public string JedinstvenaOznaka
        {
            get { return this.jedinstvenaOznaka; }
            set { this.jedinstvenaOznaka = value; }
        }

        public override string ToString()
        {
            return this.jedinstvenaOznaka;
        }

        /// <summary>
        /// Pretvara prvo u integer, integerom ne može nitko drugi osim drugog OID-a.
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        public static implicit operator int(OID oid)
        {
            // Parses the key as an integer: "42" gives 42, while a Guid-based key from NewOID
            // throws FormatException.
            return Convert.ToInt32(oid.JedinstvenaOznaka); // There ca only OID cast to int.
        }

        public static implicit operator string(OID id)
        {
            return id.JedinstvenaOznaka;
        }

        public static implicit operator OID(string id)
        {
            return new OID(id);
        }

        public override bool Equals(Object obj)
        {
            // Compares by key text, so an OID and a PID carrying the same key are equal here.
            if (obj is IPID) return this.Key.Equals(((IPID)obj).Key);
            else return base.Equals(obj);
        }

        #region IPID Members

        /// <summary>
        /// Vraća prazan OID
        /// </summary>
        /// <returns></returns>
        public static OID Any()
        {
            OID o = new OID(Guid.Empty);
            return o;
        }

        /// <summary>
        /// Vraća novi OID različit od već generiranih
        /// </summary>
        /// <returns></returns>
        public static OID NewOID()
        {
            Guid g = Guid.NewGuid();
            OID o = new OID(g);

            return o;
        }
        #endregion

        #region IPID Members

        /// <summary>
        /// Key and JedinstvenaOznaka read and write the same field.
        /// </summary>
        public string Key
        {
            get
            {
                return jedinstvenaOznaka;
            }
            set
            {
                JedinstvenaOznaka = value;
            }
        }

        #region IPID Members

        public override int GetHashCode()
        {
            return jedinstvenaOznaka.GetHashCode();
        }

        #endregion

        #endregion
    }
}
