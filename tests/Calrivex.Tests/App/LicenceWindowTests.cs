using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Calrivex.AC.Center;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Licensing;
using NUnit.Framework;

namespace Calrivex.Tests.App
{
    /// <summary>
    /// The licence window the Analysis Center shows at its start: a licence record with a key
    /// that is not its own stays refused, and OK stays closed.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class LicenceWindowTests
    {
        [Test]
        public void AWrongKeyKeepsTheLicenceRefused()
        {
            AnalysisCenterLicenseProvider provider = new AnalysisCenterLicenseProvider();
            Assume.That(File.Exists(provider.LicenceFile), Is.False);
            LicenceInfo info = new LicenceInfo { CompanyName = "Test Company", LicenceType = LicenceType.Enterprise, Serial = "TEST" };
            try
            {
                using (FileStream fs = File.Create(provider.LicenceFile))
                    new XmlSerializer(typeof(LicenceInfo)).Serialize(fs, info);

                using (FrmLicense window = new FrmLicense(provider, null, true, AnalysisCenterApplication.IsLicenseValid))
                {
                    window.Show();
                    Button ok = WinControls.WinControlsFixture.FindAll<Button>(window).Single(b => b.Text == "OK");
                    Assert.That(ok.Enabled, Is.False);

                    WinControls.WinControlsFixture.FindAll<TextBox>(window).Single().Text = "not the key";
                    WinControls.WinControlsFixture.FindAll<Button>(window).Single(b => b.Text == Language.WINCTRL_FrmLic_Validate).PerformClick();

                    Assert.That(provider.ReadLicence().UnlockKey, Is.EqualTo("not the key"));
                    Assert.That(ok.Enabled, Is.False);
                    Assert.Throws<LicenseException>(() => AnalysisCenterApplication.ReloadLicense());
                }
            }
            finally
            {
                File.Delete(provider.LicenceFile);
            }
        }
    }
}
