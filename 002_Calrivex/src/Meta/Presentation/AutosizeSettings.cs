using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс определяется автоподгонку.
    /// </summary>
    public class AutosizeSettings : Calrivex.Lib.Configuration.GenericConfiguration, IPresentationSetting
    {
        #region Свойства

        /// <summary>
        /// Логическое значение, указывает доступны ли настройки порога автоподгонки.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool TresholdEnabled
        {
            get { return GetValue<bool>("TresholdEnabled"); }
            set { SetValue("TresholdEnabled", value); }
        }
        /// <summary>
        /// Количество колонок, превышение которыми приводит к временному отключению автоподгонки ширины довски колонок результирующей таблицы.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual int ColumnAutosizeTreshold { 
            // Per the summary, once the column count goes past this number, column autosizing is
            // turned off for the time being. Presumably this applies only while TresholdEnabled is
            // true.
            get { return GetValue<int>("ColumnAutosizeTreshold"); }
            set { SetValue("ColumnAutosizeTreshold", value); }
        }
        /// <summary>
        /// Количество строк, превышение которыми приводит к временному отключению автоподгонки высоты довски строк  результирующей таблицы.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual int RowAutosizeTreshold
        {
            get { return GetValue<int>("RowAutosizeTreshold"); }
            set { SetValue("RowAutosizeTreshold", value); }
        }
        /// <summary>
        /// Флаг для установки отключения автоподгонки ширины колонок результирующей таблицы.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool SkipColumnAutosize
        {
            get { return GetValue<bool>("SkipColumnAutosize"); }
            set { SetValue("SkipColumnAutosize", value); }
        }
        /// <summary>
        /// Флаг для установки отключения автоподгонки высоты строк результирующей таблицы.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool SkipRowAutosize
        {
            get { return GetValue<bool>("SkipRowAutosize"); }
            set { SetValue("SkipRowAutosize", value); }
        }

        #region Переопределения

        /// <summary>
        /// Prints each non-null stored value as "Key:value;" plus CRLF. A value that was never set
        /// does not appear.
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
