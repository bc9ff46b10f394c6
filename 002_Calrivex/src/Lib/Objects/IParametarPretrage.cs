using System;
namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// In ParametarPretrage, Putanja and Putanje read the same segment array. Ili set to true means
    /// OR, false means AND.
    /// </summary>
    public partial interface IParametarPretrage : IParametar
    {
        /// <summary>
        /// Putanja do željenog objekta u klasi
        /// </summary>
        String Putanja
        {
            get;
            set;
        }

        /// <summary>
        /// Niz putanja do objekta u klasi
        /// </summary>
        string[] Putanje
        {
            get;
            set;
        }

        /// <summary>
        /// Uvjet po kojem se vrši pretraga (npr. ='Pero' ili <>'Pero' ili %Pero)
        /// </summary>
        UvjetKomparacije Uvjet
        {
            get;
            set;
        }

        /// <summary>
        /// True -> logički ILI operator
        /// False -> logički I operator
        /// </summary>
        bool Ili
        {
            get;
            set;
        }
    }
}
