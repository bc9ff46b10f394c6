/*
 * Defines a serializable IElement collection, exposed as IElementiObjekta, that takes all its
 * behaviour from Lista.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.OleDb;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Objects
{
    [Serializable]
    public class ElementiObjekta : Lista<IElement>, IElementiObjekta
    {

        public ElementiObjekta()
            : base()
        {
        }


        /// <summary>
        /// Only delegates, so the text is whatever Lista&lt;IElement&gt; produces.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
