using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс настрйока метки данных.
    /// </summary>
    public class DataLabelSettings : Calrivex.Lib.Configuration.GenericConfiguration, IPresentationSetting
    {
        #region Свойства

        /// <summary>
        /// Определяет положения метки данных относительно основного элемента
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual CompassEnum Compass
        {
            get { return GetValue<CompassEnum>("Compass"); }
            set { SetValue("Compass", value); }
        }
        /// <summary>
        /// Флаг определения линии, связывающей метку данных с соответствующим эелементом диаграммы.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Connected
        {
            get { return GetValue<Boolean>("Connected"); }
            set { SetValue("Connected", value); }
        }
        /// <summary>
        /// Определяет смещение метки данных относительного расчетного места.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 Offset
        {
            // Shifts the label away from the position worked out for it, which is set by Compass.
            get { return GetValue<Int32>("Offset"); }
            set { SetValue("Offset", value); }
        }
        /// <summary>
        /// Определяет следует ли показывать метку данных.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Visible
        {
            get { return GetValue<Boolean>("Visible"); }
            set { SetValue("Visible", value); }
        }

        #region Переопределения

        /// <summary>
        /// Writes one "Key:value;" line for each non-null value.
        /// </summary>
        public override string ToString()
        {
            String output = String.Empty;
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else
                    output += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return output;
        }
        #endregion

        #endregion

    }
}
