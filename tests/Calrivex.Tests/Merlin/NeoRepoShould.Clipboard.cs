using System.Data;
using Calrivex.Lib;
using NUnit.Framework;

namespace Calrivex.Merlin.Tests
{
    public partial class NeoRepoShould
    {
        /// <summary>
        /// The user copies the text of a query, then a table of data: the clipboard's last item is
        /// the table, whatever the names of their types.
        /// </summary>
        [Test]
        public void ClipboardLastItemIsTheLastCopied()
        {
            CalrivexClipboard.Clear();
            try
            {
                CalrivexClipboard.Copy("SELECT {[Measures].[Amount]} ON COLUMNS FROM [Sales]");
                DataTable table = new DataTable("Sales");
                table.Columns.Add("Amount", typeof(int));
                CalrivexClipboard.Copy(table);

                Assert.That(CalrivexClipboard.GetLastItem(), Is.InstanceOf<DataTable>());
                Assert.That(CalrivexClipboard.GetItemOfType(), Is.InstanceOf<DataTable>());
            }
            finally
            {
                CalrivexClipboard.Clear();
            }
        }
    }
}
