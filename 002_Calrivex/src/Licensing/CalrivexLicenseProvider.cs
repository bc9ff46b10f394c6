using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Calrivex.Lib;

namespace Calrivex.Licensing
{
    /// <summary>
    /// Validates the licence of a product. The licence record (LicenceInfo) is read from the
    /// licence store, the licence folder of the local file system, and is valid when it was issued
    /// for this computer and its unlock key matches the record. A trial licence carries its expiry
    /// date in the custom payload.
    /// </summary>
    public class CalrivexLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// The product whose licence file this provider reads.
        /// </summary>
        protected virtual RENDARA.ProductEnum LicensedProduct
        {
            get { return RENDARA.ProductEnum.Suite; }
        }

        /// <summary>
        /// Full path of the licence file in the licence folder.
        /// </summary>
        public string LicenceFile
        {
            get { return Path.Combine(RENDARA.LicenseFolder, RENDARA.ProductNames[(int)LicensedProduct] + ".lic"); }
        }

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            LicenceInfo info = ReadLicence();
            string reason = null;

            if (info == null)
                reason = "No licence is installed.";
            else if (info.LicenceType == LicenceType.Unlicensed)
                reason = "The product is not licensed.";
            else if (!IsIssuedForThisComputer(info))
                reason = "The licence was not issued for this computer.";
            else if (info.UnlockKey != UnlockKeyOf(info))
                reason = "The licence key is not valid.";
            else if (info.LicenceType == LicenceType.Trial && !IsTrialRunning(info))
            {
                if (allowExceptions)
                    throw new TrialLicenseException(type, instance);
                return null;
            }

            if (reason == null)
                return new CalrivexLicense(info);

            if (allowExceptions)
                throw new LicenseException(type, instance, reason);
            return null;
        }

        /// <summary>
        /// Reads the licence record, or returns null when there is none or it cannot be read.
        /// </summary>
        public LicenceInfo ReadLicence()
        {
            try
            {
                string file = LicenceFile;
                if (!File.Exists(file))
                    return null;

                using (FileStream fs = File.OpenRead(file))
                {
                    return (LicenceInfo)new XmlSerializer(typeof(LicenceInfo)).Deserialize(fs);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The computer id is read through WMI; where WMI is missing the licence counts as not
        /// issued for this computer.
        /// </summary>
        private static bool IsIssuedForThisComputer(LicenceInfo info)
        {
            try
            {
                return info.ComputerID == new ComputerInfo().ComputerID;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The unlock key is the hash of the other fields of the record.
        /// </summary>
        private static string UnlockKeyOf(LicenceInfo info)
        {
            return CryptoHelper.Hash(string.Concat(info.CompanyName, info.LicenceType, info.LockMode, info.MaxUsers,
                info.ComputerID, info.CustomPayload, info.Serial));
        }

        private static bool IsTrialRunning(LicenceInfo info)
        {
            DateTime expires;
            return DateTime.TryParse(info.CustomPayload, CultureInfo.InvariantCulture, DateTimeStyles.None, out expires)
                && DateTime.Today <= expires;
        }
    }

    /// <summary>
    /// Licence provider of the Analysis Center (Business Insights 2).
    /// </summary>
    public class AnalysisCenterLicenseProvider : CalrivexLicenseProvider
    {
        protected override RENDARA.ProductEnum LicensedProduct
        {
            get { return RENDARA.ProductEnum.AC; }
        }
    }

    /// <summary>
    /// Licence provider of the MDX Designer add-in.
    /// </summary>
    public class MdxDesignerLicenseProvider : CalrivexLicenseProvider
    {
        protected override RENDARA.ProductEnum LicensedProduct
        {
            get { return RENDARA.ProductEnum.SSMS; }
        }
    }

    /// <summary>
    /// The component the Analysis Center validates its licence against.
    /// </summary>
    [LicenseProvider(typeof(AnalysisCenterLicenseProvider))]
    public class AnalysisCenterLicensedComponent
    {
    }
}
