using System.Globalization;
using System.Reflection;
using Calrivex.i18n;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    [TestFixture]
    public class LanguageTests
    {
        [TearDown]
        public void ResetCulture()
        {
            Language.Culture = null;
        }

        [Test]
        public void EveryTextIsFound()
        {
            foreach (PropertyInfo p in typeof(Language).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (p.PropertyType != typeof(string))
                    continue;
                Assert.That(p.GetValue(null), Is.Not.Null.And.Not.Empty, p.Name);
            }
        }

        [Test]
        public void OtherCulturesFallBackToEnglish()
        {
            Assert.That(Language.AC_ACApp_AllMes, Is.EqualTo("Show all messages"));

            Language.Culture = new CultureInfo("de-DE");
            Assert.That(Language.AC_ACApp_AllMes, Is.EqualTo("Show all messages"));
        }
    }
}
