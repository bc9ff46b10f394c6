using System;
using System.IO;
using Calrivex.Lib.CP3;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    public partial class LegacyFormatTests
    {
        /// <summary>
        /// A ProClarity briefing book whose query shows a calculated measure: the query body names
        /// the member as its definition does, under its parent [Measures].
        /// </summary>
        [Test]
        public void CalculatedMemberOfBriefingBookIsNamedUnderItsParentInTheQuery()
        {
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + ".bbk");
            File.WriteAllText(path,
                "<BriefingBook3><Elements><Page Caption=\"Margin\" /></Elements></BriefingBook3>\n" +
                "<BriefingPage3><ConnectionInfo><Server Name=\"127.0.0.1\" /><Catalog Name=\"Sample\" /><Cube Name=\"[Sales]\" /></ConnectionInfo>" +
                "<Commands><Command><MDX>SELECT {[ProClarity Members!Margin!001]} ON COLUMNS FROM [Sales]</MDX><DDLObjects>" +
                "<CalculatedMember Name=\"[ProClarity Members!Margin!001]\" MDX=\"[Measures].[Amount] / [Measures].[Quantity]\"><Member Name=\"[Measures]\" /></CalculatedMember>" +
                "</DDLObjects></Command></Commands></BriefingPage3>\n");
            try
            {
                var docs = new CP2FormatLoader().Convert(path);

                Assert.That(docs.Count, Is.EqualTo(1));
                Assert.That(((Report)docs[0]).QueryCommand.Code, Is.EqualTo(
                    "WITH\r\nMEMBER [Measures].[Margin] as\r\n'\r\n[Measures].[Amount] / [Measures].[Quantity]\r\n',\r\nSOLVE_ORDER = 0\r\n" +
                    "SELECT {[Measures].[Margin]} ON COLUMNS FROM [Sales]"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
