namespace Calrivex.Lib.Olap.Data
{
    using Calrivex.Lib;
    using Calrivex.Lib.Configuration;

    /// <summary>
    /// This class is used to display lables on overview table
    /// </summary>
    /// <projname>Calrivex.Lib.Olap</projname>
    public class LabelItem : DataItem
    {
        /// <summary>
        /// Only text is shown by ToString; the unique name is held apart and is not used for
        /// display.
        /// </summary>
        string text;
        string labelUniqueName;

        /// <summary>
        /// Constructor method of the class LabelItem
        /// </summary>
        /// <param name="text">Lable text</param>
        public LabelItem(string text)
        {
            this.text = text;
        }

        public LabelItem()
        {
        }

        public string UniqueName
        {
            get
            {
                return this.labelUniqueName;
            }
            set
            {
                this.labelUniqueName = value;
            }
        }

        /// <summary>
        /// Returns null when the parameterless constructor was used and no text was given.
        /// </summary>
        public override string ToString()
        {
            return text;
        }
    }
}
