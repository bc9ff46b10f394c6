using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// Osnovni objekt s oznakom, nazivom i opisom. Its ID is the same object as its Identification,
    /// so a Lista finds it by either.
    /// </summary>
    [Serializable]
    public class Objekt : Particle, IObjekt
    {
        protected string oznaka;
        protected string naziv;
        protected string opis;
        private IParametri serializationContent;

        public Objekt()
        {
            id = OID.NewOID();
        }

        #region IOsnovniObjekt Members

        public OID ID
        {
            get { return id as OID; }
            set { id = value; }
        }

        #endregion

        #region IObjekt Members

        public string Oznaka
        {
            get { return oznaka; }
            set { oznaka = value; }
        }

        public string Naziv
        {
            get { return naziv; }
            set { naziv = value; }
        }

        public string Opis
        {
            get { return opis; }
            set { opis = value; }
        }

        #endregion

        /// <summary>
        /// Parametri koji se spremaju zajedno s objektom.
        /// </summary>
        public IParametri SerializationContent
        {
            get { return serializationContent; }
            set { serializationContent = value; }
        }
    }
}
