using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// Every item must implement IParametarPretrage, or TipObjekta and ToString throw on the cast.
    /// </summary>
    [System.Serializable]
    public class ParametriPretrage<T> : Lista<T>
    {
        public ParametriPretrage()
            : base()
        {
        }

        public ParametriPretrage(System.Collections.IEnumerator e)
            : base(e)
        {
        }

        /// <summary>
        /// Vrati tip objekta za koji su kreirani parametri
        /// </summary>
        public Type TipObjekta
        {
            get
            {
                // Returns the value of the first PremaTipu condition, or null when there is none.
                // That value must be a Type.
                foreach (IParametarPretrage p in this)
                {
                    if (p.Uvjet == UvjetKomparacije.PremaTipu)
                        return (Type)p.Vrijednost;
                }
                return null;
            }
        }

        public override string ToString()
        {
            // One condition per line. The last two characters, the trailing "\r\n", are cut off.
            if (this.Count < 1)
                return "Nema parametara pretrage.";
            else
            {
                string s = "";
                foreach (IParametarPretrage p in this)
                {
                    s += string.Format("{0}\r\n", p);
                }
                return s.Substring(0, (s.Length - 2));
            }
        }

        public static implicit operator ParametriPretrage<T>(String val)
        {
            // The string is not read. The result comes from Poly.Instanciraj for
            // typeof(ParametriPretrage<T>).
            return (ParametriPretrage<T>)Poly.Instanciraj(typeof(ParametriPretrage<T>));
        }

        public static implicit operator string(ParametriPretrage<T> val)
        {
            // Always gives an empty string. ToString returns the readable form.
            return "";
        }
    }

    /// <summary>
    /// Parametri pretrage svih objekata
    /// </summary>
    [System.Serializable]
    public class ParametriPretrage : ParametriPretrage<ParametarPretrage>
    {
        #region [constructors]

        public ParametriPretrage()
            : base()
        {
        }

        /// <summary>
        /// Starts with a single PremaTipu condition, which TipObjekta then returns.
        /// </summary>
        public ParametriPretrage(Type t)
            : this()
        {
            this.Add(t);
        }

        public ParametriPretrage(ParametarPretrage p)
            : this()
        {
            base.Add(p);
        }

        #endregion [constructors]

        #region [public method]
        /// <summary>
        /// Dodaje novi parametar pretrage sa svim inicijlaiziranim vrijednostima
        /// </summary>
        /// <param name="putanja"> putanja objekta u klasi</param>
        /// <param name="uvjet"> uzet po kojem se traži </param>
        /// <param name="vrijednost"> Vrijednost po kojoj se traži </param>
        public void Add(string putanja, UvjetKomparacije uvjet, object vrijednost)
        {
            // Added as an AND condition, since Ili stays false.
            base.Add(new ParametarPretrage(putanja, uvjet, vrijednost));
        }

        /// <summary>
        /// Dodaje parametar pretrage po tipu
        /// </summary>
        /// <param name="t"> Tip objekta </param>
        public void Add(Type t)
        {
            base.Add(new ParametarPretrage(t));
        }

        /// <summary>
        /// Dodaje parametar po kojem se objekti pretražuju sa I uvjetom
        /// </summary>
        /// <param name="putanja"> putanja objekta u klasi</param>
        /// <param name="uvjet"> uzet po kojem se traži </param>
        /// <param name="vrijednost"> Vrijednost po kojoj se traži </param>
        public virtual void I(string putanja, UvjetKomparacije uvjet, object vrijednost)
        {
            // Same effect as the three-argument Add. It is virtual so a derived list can change
            // it.
            base.Add(new ParametarPretrage(putanja, uvjet, vrijednost));
        }

        /// <summary>
        /// Dodaje parametar po kojem se objekti pretražuju sa ILI uvjetom
        /// </summary>
        /// <param name="putanja"> putanja objekta u klasi</param>
        /// <param name="uvjet"> uzet po kojem se traži </param>
        /// <param name="vrijednost"> Vrijednost po kojoj se traži </param>
        public virtual void Ili(string putanja, UvjetKomparacije uvjet, object vrijednost)
        {
            // Ili set to true marks this condition as OR.
            base.Add(new ParametarPretrage(true, putanja, uvjet, vrijednost));
        }

        #endregion [public method]
    }

    /// <summary>
    /// Parametar pretrage
    /// </summary>
    [System.Serializable]
    public class ParametarPretrage : Objekt, IParametarPretrage
    {
        #region [Constructors]

        public ParametarPretrage()
            : base()
        {
        }

        /// <summary>
        /// A type condition has no path, so Putanja stays null.
        /// </summary>
        public ParametarPretrage(Type type)
            : this()
        {
            uvjet = UvjetKomparacije.PremaTipu;
            vrijednost = type;
        }

        public ParametarPretrage(string putanja, UvjetKomparacije uvjet, object vrijednost)
            : this()
        {
            // The path goes through the Putanja setter, so it is split on dots.
            this.Putanja = putanja;
            this.uvjet = uvjet;
            this.vrijednost = vrijednost;
            this.ili = false;
        }

        public ParametarPretrage(bool ili, string putanja, UvjetKomparacije uvjet, object vrijednost)
            : this()
        {
            this.Putanja = putanja;
            this.uvjet = uvjet;
            this.vrijednost = vrijednost;
            this.ili = ili;
        }

        #endregion

        #region [Private data mambers]

        string[] putanje;
        /// <summary>
        /// Jednako is the condition left by the parameterless constructor.
        /// </summary>
        UvjetKomparacije uvjet = UvjetKomparacije.Jednako;
        object vrijednost;
        bool ili;
        #endregion

        #region IParametarPretrage Members

        /// <summary>
        /// Putanja do željenog objekta u klasi
        /// </summary>
        public string Putanja
        {
            get
            {
                // Null when no path is set. A one-segment path comes back unchanged.
                if (putanje == null)
                    return null;
                else if (putanje.Length == 1)
                    return putanje[0];
                else
                {
                    string p = "";
                    foreach (string s in putanje)
                        p += string.Format(".{0}",s);
                    return p.Substring(1);
                }
            }

            set
            {
                // Null clears the segments. Otherwise the path is split on '.', so "A.B" becomes
                // {"A", "B"}.
                if (value == null)
                    putanje = null;
                else
                    putanje = value.Split(new char[] { '.' });
            }
        }

        /// <summary>
        /// Niz putanja do objekta u klasi
        /// </summary>
        public string[] Putanje
        {
            get
            {
                return putanje;
            }

            set
            {
                // Replaces the segments directly. Putanja reads the same array.
                putanje = value;
            }
        }

        /// <summary>
        /// Uvjet po kojem se vrši pretraga
        /// </summary>
        public UvjetKomparacije Uvjet
        {
            get
            {
                return uvjet;
            }

            set
            {
                uvjet = value;
            }
        }

        /// <summary>
        /// Vrijednost po kojoj se vrši pretraga
        /// </summary>
        public virtual object Vrijednost
        {
            get
            {
                return vrijednost;
            }

            set
            {
                vrijednost = value;
            }
        }

        /// <summary>
        /// True -> logički ILI operator
        /// False -> logički I operator
        /// </summary>
        public bool Ili
        {
            get
            {
                return ili;
            }

            set
            {
                ili = value;
            }
        }

        #endregion [IParametarPretrage Members]

        #region /// [Overriden Methods] ///
        /// <summary>
        /// Formatira string za ovu klasu
        /// </summary>
        /// <returns> modificirani string </returns>
        public override string ToString()
        {
            // A null value prints as "null". An unset path prints as empty text.
            return string.Format("putanja: {0}; uvjet: {1}; vrijednost: {2}", this.Putanja, this.uvjet, this.vrijednost == null ? "null" : this.vrijednost);
        }
        #endregion [Overriten Methods]
    }
}
