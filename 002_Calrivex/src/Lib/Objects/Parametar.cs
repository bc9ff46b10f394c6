/*
 * Holds a named parameter with an untyped value and an optional IParametri reference. Each longer
 * constructor chains to the shorter ones, so the fields of those overloads are filled first.
 */
namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// Opći parametar s nazivom i vrijednošću.
    /// </summary>
    [System.Serializable]
    public class Parametar : Objekt, IParametar
    {
        private object vrijednost;
        private IParametri serializationContent;

        public Parametar()
        {
        }

        public Parametar(string naziv)
            : this()
        {
            this.naziv = naziv;
        }

        public Parametar(string naziv, object vrijednost)
            : this(naziv)
        {
            this.naziv = naziv;
            this.vrijednost = vrijednost;
        }

        /// <summary>
        /// Chains through (naziv, vrijednost), then (naziv), then the empty constructor, and only
        /// then stores serializationContent.
        /// </summary>
        public Parametar(IParametri serializationContent, string naziv, object vrijednost)
            : this(naziv, vrijednost)
        {
            this.serializationContent = serializationContent;
        }

        #region IParametar Members

        public object Vrijednost
        {
            get { return vrijednost; }
            set { vrijednost = value; }
        }

        public IParametri SerializationContent
        {
            get { return serializationContent; }
            set { serializationContent = value; }
        }

        #endregion
    }
}
