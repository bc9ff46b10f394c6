/*
 * Holds the settings for reaching and describing one document: where it lives, what kind of
 * location that is, the credentials to use and a report type. Each value sits in a private field
 * behind a get/set property with no checks, so nulls, empty strings and any enum value are stored
 * as given.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;


namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// With this attribute, serializers that honor it include every private field listed below as
    /// part of the object's state.
    /// </summary>
    [Serializable()]
    public class DocumentConfiguration : Calrivex.Lib.Objects.ILocation, Calrivex.Lib.Core.IDocumentInformation
    {
        private string password;
        private string domain;
        private string user;
        private string location;
        private string reportType;

        /// <summary>
        /// Stays Automatic unless a caller sets AuthenticationType, since no constructor takes it.
        /// </summary>
        private Calrivex.Lib.Objects.AuthenticationTypeEnum authenticationType = Calrivex.Lib.Objects.AuthenticationTypeEnum.Automatic;

        
        /// <summary>
        /// Stays Disk unless set through the LocationType property or the location-and-type
        /// constructor.
        /// </summary>
        private Calrivex.Lib.Objects.LocationTypeEnum locationType = Calrivex.Lib.Objects.LocationTypeEnum.Disk;

        /// <summary>
        /// Leaves all strings null and keeps both enum defaults.
        /// </summary>
        public DocumentConfiguration()
        {
            
       }

        public DocumentConfiguration(string location)
        {
            this.Location = location;
        }
        public DocumentConfiguration(string location, Calrivex.Lib.Objects.LocationTypeEnum locationType)
        {
            this.Location = location;
            // Writes the field directly, which has the same effect as the property because its
            // setter does nothing else.
            this.locationType = locationType;
        }

        public DocumentConfiguration(string user, string location)
        {

            this.User = user;
            this.Location = location;
        }

        /// <summary>
        /// The only constructor that sets ReportType.
        /// </summary>
        public DocumentConfiguration(string user, string location, string reportType)
        {

            this.User = user;
            this.Location = location;
            this.ReportType = reportType;
        }


        
        public string User
        {
            get
            {
                return this.user;
            }
            set
            {
                this.user = value;
            }
        }

        
        public string Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }

        
        public string ReportType
        {
            get
            {
                return this.reportType;
            }
            set
            {
                this.reportType = value;
            }
        }

        
        public Calrivex.Lib.Objects.AuthenticationTypeEnum AuthenticationType
        {
            get
            {
                return this.authenticationType;
            }
            set
            {
                this.authenticationType = value;
            }
        }

        
        public Calrivex.Lib.Objects.LocationTypeEnum LocationType
        {
            get
            {
                return this.locationType;
            }
            set
            {
                this.locationType = value;
            }
        }

        /// <summary>
        /// Password and Domain can only be filled through these setters, since no constructor takes
        /// them.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

    }

}
