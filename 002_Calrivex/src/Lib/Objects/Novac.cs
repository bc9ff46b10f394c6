/*
 * Stores a money amount as a decimal held to two decimal places, converting from decimals or from
 * text with an optional "kn" suffix. Every path that sets the amount rounds it with decimal.Round,
 * which uses banker's rounding, so 2.345 becomes 2.34 and 2.355 becomes 2.36. Those paths are the
 * constructor through ConvertFrom and the Vrijednost setter. Implicit conversions and arithmetic
 * operators all build a new instance, so each result is rounded again.
 */
using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{
    [System.Serializable]
    public class Novac : IComparable
    {
        private decimal vrijednost = 0.0m;
        public Novac()
        {
        }

        public Novac(object v)
        {
            this.vrijednost = Novac.ConvertFrom(v);
        }

        /// <summary>
        /// o must not be null, since GetType is called on it first. Decimals are only rounded.
        /// Anything else goes through its ToString, is lowercased and stripped of "kn", then parsed
        /// with the current culture, so "12.50 KN" gives 12.50 where '.' is the decimal separator.
        /// A parse failure is rethrown as a plain Exception.
        /// </summary>
        public static decimal ConvertFrom(object o)
        {
            decimal v = 0.0m;
            Type t = o.GetType();
            if (t == typeof(decimal))
            {
                v = decimal.Round((decimal)o, 2);
            }
            else
            {
                try
                {
                    v = decimal.Round((Convert.ToDecimal(o.ToString().ToLower().Replace("kn", ""))), 2);
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format("Pretvorba iz {0} nije implementirana.", t, e));
                }
            }
            return v;
        }

        [System.ComponentModel.Description("")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("")]
        public decimal Vrijednost
        {
            set { vrijednost = decimal.Round(value, 2); }
            get { return vrijednost; }
        }

        public override string ToString()
        {
            // Uses the current culture's "n" pattern with a " kn" suffix, text that ConvertFrom
            // can parse back in the same culture.
            return string.Format("{0:n} kn", decimal.Round(this.vrijednost, 2));
        }

        public decimal ToDecimal()
        {
            return this.vrijednost;
        }

        #region IComparable Members

        /// <summary>
        /// obj must be a Novac, and the comparison is made on the stored rounded amounts.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.Vrijednost.CompareTo(((Novac)obj).Vrijednost);
        }

        #endregion

        public static implicit operator decimal(Novac n)
        {
            return n.Vrijednost;
        }

        public static implicit operator string(Novac val)
        {
            return val.ToString();
        }

        public static implicit operator Novac(decimal val)
        {
            return new Novac(val);
        }

        public static implicit operator Novac(string val)
        {
            return new Novac(val);
        }

        public static Novac operator +(Novac n1, Novac n2)
        {
            return new Novac((n1.Vrijednost + n2.Vrijednost));
        }

        public static Novac operator -(Novac n1, Novac n2)
        {
            return new Novac((n1.Vrijednost - n2.Vrijednost));
        }

        /// <summary>
        /// Both factors are multiplied at full precision and only the product is rounded, e.g. 1.25
        /// × 1.25 = 1.5625 becomes 1.56.
        /// </summary>
        public static Novac operator *(Novac n1, Novac n2)
        {
            return new Novac((n1.Vrijednost * n2.Vrijednost));
        }

        public static Novac operator /(Novac n1, Novac n2)
        {
            return new Novac((n1.Vrijednost / n2.Vrijednost));
        }
        // To support types in between.
        public static Novac operator +(Novac n1, decimal n2)
        {
            return new Novac((n1.vrijednost + n2));
        }

        public static Novac operator -(Novac n1, decimal n2)
        {
            return new Novac((n1.vrijednost - n2));
        }

        public static Novac operator *(Novac n1, decimal n2)
        {
            return new Novac((n1.vrijednost * n2));
        }

        public static Novac operator /(Novac n1, decimal n2)
        {
            return new Novac((n1.vrijednost / n2));
        }

        public static Novac operator +(decimal n1, Novac n2)
        {
            return new Novac((n1 + n2.Vrijednost));
        }

        public static Novac operator -(decimal n1, Novac n2)
        {
            return new Novac((n1 - n2.Vrijednost));
        }

        public static Novac operator *(decimal n1, Novac n2)
        {
            return new Novac((n1 * n2.Vrijednost));
        }

        public static Novac operator /(decimal n1, Novac n2)
        {
            return new Novac((n1 / n2.Vrijednost));
        }
    }
}
