using Calrivex.Lib.Configuration;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    [TestFixture]
    public class SettingsTests
    {
        [Test]
        public void AnalysisCenterSettingsAreSavedAndLoaded()
        {
            ACSettings s = new ACSettings();
            s.Init();
            string language = s.LanguageCode;
            try
            {
                s.LanguageCode = "de-DE";
                s.RecentDocuments.Add("Sales.analysis");
                s.Save();

                ACSettings back = new ACSettings();
                back.Init();
                Assert.That(back.LanguageCode, Is.EqualTo("de-DE"));
                Assert.That(back.RecentDocuments, Does.Contain("Sales.analysis"));
            }
            finally
            {
                s.LanguageCode = language;
                s.RecentDocuments.Remove("Sales.analysis");
                s.Save();
            }
        }
    }
}
