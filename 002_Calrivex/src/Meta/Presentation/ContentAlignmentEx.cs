using System;
using System.Windows;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс, представляющий данные о размещениях содержимого ячейки
    /// </summary>
    public class ContentAlignmentEx: Calrivex.Lib.Configuration.GenericConfiguration
    {
        #region Свойства

        /// <summary>
        /// Задает вертикальное размещение содержимого по центру ячейки, выравнивание по нижней границе..
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual VerticalAlignment Vertical
        { 
            // Uses the WPF VerticalAlignment and HorizontalAlignment enums from System.Windows.
            get { return GetValue<VerticalAlignment>("Vertical"); }
            set { SetValue("Vertical", value); }
        }
        /// <summary>
        /// Задает горизонтальное размещение содержимого по центру ячейки, выравнивание по левому краю.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual HorizontalAlignment Horizontal
        {
            get { return GetValue<HorizontalAlignment>("Horizontal"); }
            set { SetValue("Horizontal", value); }
        }


        #region Переопределения

        /// <summary>
        /// Writes one "Key:value;" line for each non-null value. Alignments print as the enum
        /// names.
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
