/*
 * Adds no state or behavior to Parametar, and each constructor passes its arguments unchanged to
 * the matching base overload, so it differs only as a separate type.
 */
namespace Calrivex.Lib.Objects
{
    [System.Serializable]
    public class ParametarIzvoraPodataka : Parametar
    {
        #region [Constructors]

        public ParametarIzvoraPodataka()
            : base()
        {
        }

        public ParametarIzvoraPodataka(string naziv)
            : base(naziv)
        {
        }

        public ParametarIzvoraPodataka(string naziv, object vrijednost)
            : base(naziv, vrijednost)
        {
        }

        public ParametarIzvoraPodataka(IParametri serializationContent, string naziv, object vrijednost)
            : base(serializationContent, naziv, vrijednost)
        {
        }

        #endregion
    }
}
