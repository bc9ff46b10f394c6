using System.ComponentModel;

namespace Calrivex.Licensing
{
    /// <summary>
    /// A licence that passed validation: the licence record read from the licence store.
    /// </summary>
    public class CalrivexLicense : License
    {
        private readonly LicenceInfo info;

        public CalrivexLicense(LicenceInfo info)
        {
            this.info = info;
        }

        /// <summary>
        /// Name of the company the licence is issued to.
        /// </summary>
        public string Customer
        {
            get { return info.CompanyName; }
        }

        /// <summary>
        /// Licensed edition, the name of the licence type (for example "Trial").
        /// </summary>
        public string Edition
        {
            get { return info.LicenceType.ToString(); }
        }

        public override string LicenseKey
        {
            get { return info.Serial; }
        }

        public override void Dispose()
        {
        }
    }
}
