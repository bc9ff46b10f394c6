using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс описывает интервал, заданный нижней и верхней границами.
    /// </summary>
    public class BasicInterval : Calrivex.Lib.Configuration.GenericConfiguration
    {
        /// <summary>
        /// Пользовательский диапазон 
        /// </summary>
        public virtual Double LowerEndpoint
        {
            // No rule is enforced here that LowerEndpoint is at most UpperEndpoint.
            get { return GetValue<Double>("LowerEndpoint"); }
            set{ SetValue("LowerEndpoint", value);}
        }
        /// <summary>
        /// Пользовательский диапазон 
        /// </summary>
        public virtual Double UpperEndpoint
        {
            get { return GetValue<Double>("UpperEndpoint"); }
            set{ SetValue("UpperEndpoint", value);}
        }
    }
}
