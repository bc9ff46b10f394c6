/*
 * Defines a named connection that stores a DSN string and shows its name as its text, and a
 * serializable list of such connections that can drop an entry by name.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;
using System.Data.SqlClient;

namespace Calrivex.Lib.Storage
{
    [Serializable()]
    public class Konekcija : Objects.Objekt, IKonekcija
    {
        private string dsn;

        #region Constructor
        public Konekcija() { }

        public Konekcija(string naziv, string dsn)
        {
            this.Naziv = naziv;
            DSN = dsn;
        }
        #endregion
        #region Properties
        public string DSN { get { return this.dsn; } set { this.dsn = value; } }
        public override string ToString() { return this.Naziv; }
        #endregion
    }
    [Serializable()]
    public class Konekcije : Objects.Lista<IKonekcija>, IKonekcije
    {
        /// <summary>
        /// Removes only the first connection whose Naziv equals name and then returns at once, so
        /// the foreach never continues over a changed collection. If nothing matches, the list is
        /// left unchanged.
        /// </summary>
        public void RemoveByName(string name)
        {
            foreach(IKonekcija k in this)
                if (k.Naziv == name)
                {
                    ((System.Collections.ObjectModel.Collection<IKonekcija>)this).Remove(k);
                    return;
                }
        }
    }
}
