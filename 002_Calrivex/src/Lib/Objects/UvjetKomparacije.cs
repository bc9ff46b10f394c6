using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Objects
{
    [Serializable]
    public enum UvjetKomparacije
    {
		//Inicijalna vrijednost u klasi "Parametar" iznosi zapravo "PremaTipu" ( a ne kao inace [0,1,..] ), 
		//odnosno gleda se 1. Type parametra, a onda se pridružuje uvjet u ovisnosti od Nullablea ( najviše će biti =, 
		//ostali ako je primjerice radi o stringu ili DateTime nakon cega se tek podešava prema ovim opcijama u story boardu.
        PremaTipu = 1,
        /// <summary>
        /// Values continue from 2, since PremaTipu is pinned to 1.
        /// </summary>
        Različito,
        Jednako,
        NeSadrži,
        Sadrži,
        NaPočetku,
        RegExp,
        Manje,
        Veče
    }
}
