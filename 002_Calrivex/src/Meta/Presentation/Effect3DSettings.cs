using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс поддержки 3D эффекта
    /// </summary>
    public class Effect3DSettings: Calrivex.Lib.Configuration.GenericConfiguration, IPresentationSetting
    {
        #region Свойства

        /// <summary>
        /// Определяет, визуализировать ли диаграмму в 3D
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Visible
        {
            get { return GetValue<Boolean>("Visible"); }
            set { SetValue("Visible", value); }
        }
        /// <summary>
        /// Определяет глубину диаграммы
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 Depth
        {
            // Depth, Elevation and Rotation are plain integers. No range is checked here.
            get { return GetValue<Int32>("Depth"); }
            set { SetValue("Depth", value); }
        }
        /// <summary>
        /// Определяет угол возвышения диаграммы
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 Elevation
        {
            get { return GetValue<Int32>("Elevation"); }
            set { SetValue("Elevation", value); }
        }
        /// <summary>
        /// Определяет угол поворта диаграммы
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 Rotation
        {
            get { return GetValue<Int32>("Rotation"); }
            set { SetValue("Rotation", value); }
        }
        /// <summary>
        /// Определяет заливку за диаграммы, значения Off - без заливки, базируется на ShadingTypeEnum
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual ShadingTypeEnum Shading
        {
            // Off means no shading, per the summary.
            get { return GetValue<ShadingTypeEnum>("Shading"); }
            set { SetValue("Shading", value); }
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
