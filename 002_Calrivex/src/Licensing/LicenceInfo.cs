/*
 * Holds a licence's fields as a plain data object that XmlSerializer maps to a "Licence" root
 * element, one child element per property, with no checks or derived values.
 */
using System.Xml.Serialization;

namespace Calrivex.Licensing
{
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor, which the compiler supplies because
    /// none is declared.
    /// </summary>
    [XmlRoot("Licence")]
    public class LicenceInfo
    {
        private string companyName;
        private LicenceType licenceType;
        private LockMode lockMode;
        private int maxUsers;
        private string computerId;
        private string customPayload;
        private string serial;
        private string unlockKey;

        [XmlElement("companyName")]
        public string CompanyName
        {
            get => companyName;
            set => companyName = value;
        }

        /// <summary>
        /// Enum values are written by member name, so renaming a member stops existing XML from
        /// loading.
        /// </summary>
        [XmlElement("licenceType")]
        public LicenceType LicenceType
        {
            get => licenceType;
            set => licenceType = value;
        }

        /// <summary>
        /// The element name differs from the property name, so existing XML depends on
        /// "licenceMode" staying as it is.
        /// </summary>
        [XmlElement("licenceMode")]
        public LockMode LockMode
        {
            get => lockMode;
            set => lockMode = value;
        }

        /// <summary>
        /// Stays 0 when the element is absent.
        /// </summary>
        [XmlElement("maxUsers")]
        public int MaxUsers
        {
            get => maxUsers;
            set => maxUsers = value;
        }

        [XmlElement("computerID")]
        public string ComputerID
        {
            get => computerId;
            set => computerId = value;
        }

        [XmlElement("customPayload")]
        public string CustomPayload
        {
            get => customPayload;
            set => customPayload = value;
        }

        /// <summary>
        /// A null string is left out of the output, not written as an empty element.
        /// </summary>
        [XmlElement("serial")]
        public string Serial
        {
            get => serial;
            set => serial = value;
        }

        [XmlElement("unlockKey")]
        public string UnlockKey
        {
            get => unlockKey;
            set => unlockKey = value;
        }
    }
}
