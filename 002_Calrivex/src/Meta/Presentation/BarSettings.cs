using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс задает настройки кластеризированной гистограммы «с накоплением» для серии
    /// </summary>
    public class BarSettings: Calrivex.Lib.Configuration.GenericConfiguration, IPresentationSetting
    {
        #region Свойства

        /// <summary>
        /// Перекрытие между рядами.
        /// Может принимать значение в диапазоне, или быть равным:
        /// 0 (нет перекрытия, промежутки между сериями)
        /// 50 (перекрытие половины ширины гистограммы)
        /// 100 (полностью, серии накрывают друг друга)
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 ClusterOverlap
        {
            // By the summary, 0 means no overlap and 100 means the series cover each other
            // completely. No range is enforced here.
            get { return GetValue<Int32>("ClusterOverlap"); }
            set{ SetValue("ClusterOverlap", value);}
        }
        /// <summary>
        /// Ширина кластера гистограммы.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 ClusterWidth
        {
            get { return GetValue<Int32>("ClusterWidth"); }
            set{ SetValue("ClusterWidth", value);}
        }
        /// <summary>
        /// Определяет действует ли кластеризация гистограммы на нескольких строках.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Multirow
        {
            get { return GetValue<Boolean>("Multirow"); }
            set{ SetValue("Multirow", value);}
        }
        /// <summary>
        /// Внешний вид-элемента диаграммы.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual BarAppearanceEnum Appearance
        {
            get { return GetValue<BarAppearanceEnum>("Appearance"); }
            set{ SetValue("Appearance", value);}
        }
        /// <summary>
        /// Флаг 100 процентов
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Is100Percent
        {
            get { return GetValue<Boolean>("Is100Percent"); }
            set{ SetValue("Is100Percent", value);}
        }
        #region Переопределения


        /// <summary>
        /// Writes one "Key:value;" line for each non-null stored value.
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
