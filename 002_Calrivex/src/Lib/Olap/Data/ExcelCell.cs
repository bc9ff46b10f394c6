/*
 * Turns zero-based cell positions into spreadsheet-style addresses of column letters followed by a
 * number.
 */
using System;

namespace Calrivex.Lib.Olap.Data
{
    public class ExcelCell
    {
        int x, y;

        int Row
        {
            get { return y; }
            set { y = value; }
        }

        int Column
        {
            get { return x; }
            set { x = value; }
        }

        string Address
        {
            get
            {
                string result = "";


                // Builds the letters from Row + 1 and appends Column + 1 as the number.
                result += GetStandardExcelColumnName(Row + 1);
                result += (Column + 1).ToString();

                return result;
            }
        }




        /// <summary>
        /// Recurses on the higher base-26 digits, e.g. 28 gives A for (28 - 1) / 26 = 1 and then B
        /// for 64 + 27 % 26 + 1 = 66, so AB; 26 gives Z.
        /// </summary>
        public string GetStandardExcelColumnName(int columnNumberOneBased)
        {
            int dividend = Convert.ToInt32('A') - 1;
            string columnName = String.Empty;

            if (columnNumberOneBased > 26)
            {
                columnName = GetStandardExcelColumnName((columnNumberOneBased - 1) / 26);
            }

            return columnName + Convert.ToChar(dividend + (columnNumberOneBased - 1) % 26 + 1);
        }

    }
}
