using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Calrivex.Licensing;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    [TestFixture]
    public class LicenceTests
    {
        [Test]
        public void NoLicenceIsRefused()
        {
            Assume.That(File.Exists(new AnalysisCenterLicenseProvider().LicenceFile), Is.False);

            Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(AnalysisCenterLicensedComponent), null));
        }

        [Test]
        public void RecordWithoutItsKeyIsRefused()
        {
            var provider = new AnalysisCenterLicenseProvider();
            Assume.That(File.Exists(provider.LicenceFile), Is.False);
            var info = new LicenceInfo { CompanyName = "Test Company", LicenceType = LicenceType.Enterprise, Serial = "TEST", UnlockKey = "not the key" };
            try
            {
                using (FileStream fs = File.Create(provider.LicenceFile))
                    new XmlSerializer(typeof(LicenceInfo)).Serialize(fs, info);
                Assert.That(provider.ReadLicence().CompanyName, Is.EqualTo("Test Company"));

                Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(AnalysisCenterLicensedComponent), null));
            }
            finally
            {
                File.Delete(provider.LicenceFile);
            }
        }
    }
}
