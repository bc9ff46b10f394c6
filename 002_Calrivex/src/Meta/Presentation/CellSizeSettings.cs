using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс описывает способ отображения размеры ячеек.
    /// </summary>
    public class CellSizeSettings: Calrivex.Lib.Configuration.GenericConfiguration, IPresentationSetting
    {
        #region Свойства
        /// <summary>
        /// Ширина колонки в таблице результирующего запроса
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32? ColumnWidth
        {
            // Null is allowed. Since null values are skipped in ToString, an unset width or height
            // prints nothing.
            get {   return GetValue<Int32?>("ColumnWidth"); }
            set { SetValue("ColumnWidth", value);}
        }
        /// <summary>
        /// Высота строки в таблице результирующего запроса
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32? RowHeight
        {
            get { return GetValue<Int32?>("RowHeight"); }
            set { SetValue("RowHeight", value);}
        }
        /// <summary>
        /// Уникальное имя определлящее контекст распространения размеров
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String UniqueName
        {
            // Cells that share this name share their sizes.
            get { return GetValue<String>("UniqueName"); }
            set { SetValue("UniqueName", value); }
        }

        #region Переопределения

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
