using System;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Класс настройки отображения ячеек DateGrid ссылающихся на соотвествующие Cell Properties
    /// </summary>
    public class CellPropertiesSettings: Calrivex.Lib.Configuration.GenericConfiguration, IPresentationSetting
    {
        #region Свойства

        /// <summary>
        /// Определяет отображение свойств
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean EnableCellProperties
        {
            // The flags below are all booleans saying whether a given cell property is applied.
            // They do not hold the values themselves.
            get { return GetValue<Boolean>("EnableCellProperties"); }
            set { SetValue("EnableCellProperties", value); }
        }
        /// <summary>
        /// Свойство, определяющее применение аттрибута перекрытия цвета фона, представленного ячейкой при отображение свойств
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean BackColor
        {
            get { return GetValue<Boolean>("BackColor"); }
            set{ SetValue("BackColor", value);}
        }
        /// <summary>
        /// Свойство, определяющее применение аттрибута перекрытия цвета текста, представленного ячейкой при отображение свойств
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean ForeColor
        {
            get { return GetValue<Boolean>("ForeColor"); }
            set{ SetValue("ForeColor", value);}
        }
        /// <summary>
        /// Свойство, определяющее применение аттрибута перекрытия размера текста, представленного ячейкой при отображение свойств
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean FontSize
        {
            get { return GetValue<Boolean>("FontSize"); }
            set{ SetValue("FontSize", value);}
        }
        /// <summary>
        /// Свойство, определяющее применение логического аттрибута перекрытия начертания шрифта текста, представленного ячейкой при отображение свойств
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean FontFlag
        {
            get { return GetValue<Boolean>("FontFlag"); }
            set{ SetValue("FontFlag", value);}
        }
        /// <summary>
        /// Свойство, определяющее перезапись ячейке свойства значения при отображении
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Value
        {
            get { return GetValue<Boolean>("Value"); }
            set{ SetValue("Value", value);}
        }
        /// <summary>
        /// Свойство, определяющее перезапись ячейке свойства форматированного значения при отображении
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean FormattedValue
        {
            // The storage key is spelt "FormatedValue", unlike the property name. Anything that
            // reads Values or the ToString output by key will see that spelling.
            get { return GetValue<Boolean>("FormatedValue"); }
            set{ SetValue("FormatedValue", value);}
        }
        /// <summary>
        /// Свойство, определяющее перезапись ячейке свойства позиции при отображении
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean Ordinal
        {
            get { return GetValue<Boolean>("Ordinal"); }
            set{ SetValue("Ordinal", value);}
        }
        /// <summary>
        /// Свойство, определяющее перезапись ячейке свойства формата значения    при отображении
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean FormatString
        {
            get { return GetValue<Boolean>("FormatString"); }
            set{ SetValue("FormatString", value);}
        }
        /// <summary>
        /// Свойство, определяющее перезапись ячейке свойства формата списка оценки при отображении
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean EvaluationList
        {
            get { return GetValue<Boolean>("EvaluationList"); }
            set{ SetValue("EvaluationList", value);}
        }
        /// <summary>
        /// Свойство, определяющее перезапись ячейке свойства режима непустого поведения  при отображении
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean NonEmptyBehavior
        {
            get { return GetValue<Boolean>("NonEmptyBehavior"); }
            set{ SetValue("NonEmptyBehavior", value);}
        }
        /// <summary>
        /// Свойство, определяющее перезапись ячейке свойства порядка вычисления при отображении
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean SolveOrder
        {
            get { return GetValue<Boolean>("SolveOrder"); }
            set{ SetValue("SolveOrder", value);}
        }

        #region Переопределения

        /// <summary>
        /// Writes one "Key:value;" line for each non-null flag.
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
