using Calrivex.Lib.Compatibility;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    public partial class LegacyFormatTests
    {
        /// <summary>
        /// A dynamic document whose data font is bold italic, kept as an analysis (as the
        /// repository stores it) and opened again as a report: its data font is still bold and
        /// italic.
        /// </summary>
        [Test]
        public void ItalicFontOfDynamicDocumentStaysItalicInItsReport()
        {
            Report legacy = LoadVariant("<DataStyle><![CDATA[Font:Tahoma,8pt;", "<DataStyle><![CDATA[Font:Tahoma,8pt,style=Bold, Italic;");
            Assert.That(legacy.TableSettings.DataStyle.Font.Italic, Is.True);

            Report r = (Report)new DocumentFactory().LoadReport(new ReportAnalysisTranslator().ReportToAnalysis(legacy));

            Assert.That(r.TableSettings.DataStyle.Font.Bold, Is.True);
            Assert.That(r.TableSettings.DataStyle.Font.Italic, Is.True);
        }
    }
}
