using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// Class containing more data fields
    /// </summary>
    public class UserItem : DataItem
    {
        private List<string> rowCoords;
        private List<string> columnCoords;
        private string formula;
        private object value;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UserItem()
        {
            // Starts with empty lists and an empty formula, so a new item gives empty coordinate
            // strings.
            this.RowCoords = new List<string>();
            this.ColumnCoords = new List<string>();
            this.Formula = string.Empty;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rowCoords"></param>
        /// <param name="columnCoords"></param>
        public UserItem(List<string> rowCoords, List<string> columnCoords) : this()
        {
            // Keeps the caller's list references rather than copies. Null is accepted and replaces
            // the empty defaults.
            this.RowCoords = rowCoords;
            this.ColumnCoords = columnCoords;
        }

        /// <summary>
        /// Gets or sets the row Coords.
        /// </summary>
        public List<string> RowCoords
        {
            get => rowCoords;
            set => rowCoords = value;
        }

        /// <summary>
        /// Gets or sets the column coords.
        /// </summary>
        public List<string> ColumnCoords
        {
            get => columnCoords;
            set => columnCoords = value;
        }

        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        public string Formula
        {
            get => formula;
            set => formula = value;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value
        {
            get => this.value;
            set => this.value = value;
        }

        /// <summary>
        /// Gets the row coordinates string.
        /// </summary>
        public string RowCoordsString
        {
            get
            {
                // A null list and an empty list both give an empty string.
                if (RowCoords == null)
                    return string.Empty;
                else
                {
                    string str = string.Empty;
                    foreach (var v in RowCoords)
                    {
                        // Every coordinate gets a trailing separator, so ["A", "B"] gives "A|B|".
                        str += v + "|";
                    }
                    return str;
                }
            }
        }

        /// <summary>
        /// Gets the column coordinates string.
        /// </summary>
        public string ColumnCoordsString
        {
            get
            {
                // Same format as RowCoordsString; null and empty lists both give an empty string.
                if (ColumnCoords == null)
                    return string.Empty;
                else
                {
                    string str = string.Empty;
                    foreach (var v in ColumnCoords)
                    {
                        str += v + "|";
                    }
                    return str;
                }
            }
        }
    }
}
