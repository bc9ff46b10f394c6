using System;

namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// Lista parametara
    /// </summary>
    [System.Serializable]
    public class Parametri : Lista<IParametar>, IParametri
    {
        /// <summary>
        /// Only stored. Nothing in this class checks added parameters against it.
        /// </summary>
        private Type tipUnosa;

        /// <summary>
        /// Osniva običnu praznu listu parametara
        /// </summary>
        public Parametri()
            : base()
        {
        }

        /// <summary>
        /// Osniva listu parametara zadanih označenim tipom
        /// </summary>
        /// <param name="tipUnosa"></param>
        public Parametri(System.Type tipUnosa)
            : base()
        {
            this.tipUnosa = tipUnosa;
        }

        #region [Parametri Members]
        /// <summary>
        /// Tip parametara koje će nositi ova lista.
        /// </summary>
        public Type TipUnosa
        {
            get
            {
                return tipUnosa;
            }

            set
            {
                tipUnosa = value;
            }
        }

        /// <summary>
        /// Dodaje parametre iz static listi parametara klase.
        /// </summary>
        /// <param name="l"></param>
        public new void Add(System.Collections.IList l)
        {
            // Every element must implement IParametar, or the foreach cast throws
            // InvalidCastException.
            foreach (IParametar p in l)
                base.Add(p);
        }

        /// <summary>
        /// Stvara novi parametar kojeg dodaje u listu
        /// </summary>
        /// <param name="naziv"></param>
        /// <returns></returns>
        public new void Add(String naziv)
        {
            // The new parameter has no value. Names are not checked for duplicates.
            base.Add(new Parametar(naziv));
        }

        /// <summary>
        /// Stvara novi parametar kojeg dodaje u listu
        /// </summary>
        /// <param name="naziv"></param>
        /// <returns></returns>
        public new void Add(String naziv, object vrijednost)
        {
            // Names are not checked for duplicates, so the same name can be added twice.
            base.Add(new Parametar(naziv, vrijednost));
        }
        #endregion
    }
}
