using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс описывает настройки осей.
    /// </summary>
    public class AxesSettings: Calrivex.Lib.Configuration.GenericConfiguration, IPresentationSetting
    {
        #region Свойства, описывающие оси диаграммы
        /// <summary>
        /// Имя оси в случае двухмерной диаграммы соответствует[ "X", "Y"]
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String WhichAxis
        {
            // The summary gives "X" and "Y" as the values for a two-dimensional chart. No check is
            // made on the string here.
            get { return GetValue<String>("WhichAxis"); }
            set { SetValue("WhichAxis", value); }
        }
        /// <summary>
        /// Определяет угол поворота подписей к этой оси.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 AnnotationRotation
        {
            get {  return GetValue<Int32>("AnnotationRotation"); }
            set { SetValue("AnnotationRotation", value);}
        }
        /// <summary>
        /// Указывает относительно какой точки стдвигаются все остальные при повороте диаграммы, значения соответствуют CompassEnum
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual CompassEnum Compass
        {
            get {  return GetValue<CompassEnum>("Compass"); }
            set { SetValue("Compass", value);}
        }
        /// <summary>
        /// Определяет показывать ли линии сетки, относящиеся к данной оси. [true/false]
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean GridMajor
        {
            get { return GetValue<Boolean>("GridMajor"); }
            set{ SetValue("GridMajor", value);}
        }
        /// <summary>
        /// Определяет показывать ли дополнительные линии сетки (или рассечки), относящиеся к данной оси. [true/false]
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean GridMinor
        {
            get { return GetValue<Boolean>("GridMinor"); }
            set{ SetValue("GridMinor", value);}
        }
        /// <summary>
        /// Определяет показывать ли ось обратной. [true/false]
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Reversed
        {
            get { return GetValue<Boolean>("Reversed"); }
            set{ SetValue("Reversed", value);}
        }
        /// <summary>
        /// Определяет показывать ли скроллбар.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Scrollbar
        {
            get { return GetValue<Boolean>("Scrollbar"); }
            set{ SetValue("Scrollbar", value);}
        }
        /// <summary>
        /// Определяет следует ли показывать ось.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Visible
        {
            get { return GetValue<Boolean>("Visible"); }
            set{ SetValue("Visible", value);}
        }

        #region Переопределения


        /// <summary>
        /// Same output format as the other settings: one "Key:value;" line for each non-null value.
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
