/*
 * Holds two ICalrivexApplicationSettings implementations that never supply a repository, plus
 * RowColumn, a serializable pair of a row number and a column name. OfficeSettings throws
 * NotSupportedException from every member. SharepointSettings treats Save and Init as no-ops but
 * still throws from Repository. RowColumn defines equality by both parts and derives its hash code
 * from its text form.
 */
using System;
using System.Configuration;
using Calrivex.Merlin;
using System.Data.OleDb;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.Configuration
{
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    internal class OfficeSettings : ICalrivexApplicationSettings
	{
        public void Save()
        {
            throw new NotSupportedException();
        }

        public void Init()
        {
            throw new NotSupportedException();
        }

        public Calrivex.Merlin.NeoRepo Repository
        {
            get { throw new NotSupportedException(); }
        }

    }

    [Serializable]
    public class RowColumn
    {

        internal int row;
        internal string colName;

        public RowColumn() { }

        public RowColumn(int row, string colName)
        {
            this.row = row;
            this.colName = colName;
        }

        public int Row
        {
            get
            {
                return row;
            }
            set
            {
                row = value;
            }
        }

        public string ColName
        {
            get
            {
                return colName;
            }
            set
            {
                colName = value;
            }
        }

        public override string ToString()
        {
            return string.Format("{0};{1}", row, colName);
        }

        /// <summary>
        /// Equal only when obj is a RowColumn with the same row and a column name equal by string
        /// value; null or any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is RowColumn)
            {
                RowColumn rc = (RowColumn)obj;
                return this.Row == rc.row && this.colName == rc.colName;
            }
            return false;
        }

        /// <summary>
        /// Hashes the text "row;colName", e.g. row 3 with "Amount" hashes "3;Amount", so two equal
        /// instances always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

    }

    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    internal class SharepointSettings : ICalrivexApplicationSettings
	{
        public void Save()
        {

        }

        public void Init()
        {

        }

        public Calrivex.Merlin.NeoRepo Repository
        {
            get { throw new NotSupportedException(); }
        }

    }
}
