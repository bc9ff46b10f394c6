using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Data
{
    public enum TableDisplayModeEnum
    {        //Fast - return property 
        Simple = 0, //return {}
        Partial =1, //{..==}

        //'Normal - bit lower but faster
        Full = 2,//{===}
        /// <summary>
        /// Fast has the value 1, the same as Partial, so the two cannot be told apart.
        /// </summary>
        Fast = 1
    }
}
