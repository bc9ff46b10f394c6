/*
 * Serializable value object that carries one document's address, its storage type and optional
 * login data. Walkers and callers pass it around as IDocumentInformation. Fields only hold what is
 * assigned, except that a new instance starts as a Disk location with Automatic authentication.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Core
{
    [Serializable]
    public class DocumentLocation : ILocation, IDocumentInformation
    {
        public DocumentLocation() { }
        public DocumentLocation(string location) { Location = location; }
        /// <summary>
        /// The only constructor that sets LocationType; all others keep the Disk default.
        /// </summary>
        public DocumentLocation(string location, LocationTypeEnum locationType) { Location = location; this.locationType = locationType; }
        public DocumentLocation(string user, string location) 
        { 
            User = user;
            Location = location;
        }
        /// <summary>
        /// ReportType is stored only; nothing in this class reads it.
        /// </summary>
        public DocumentLocation(string user, string location, string reportType) 
        { 
            User = user;
            Location = location;            
            ReportType = reportType; 
        }

        private string user;
        public string User{
            get { return this.user; }
            set { this.user = value; }
        }
        private string location;
        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }
        private string reportType;
        public string ReportType
        {
            get { return this.reportType; }
            set { this.reportType = value; }
        }
        /// <summary>
        /// Field initializers run before every constructor body, so Automatic is the starting value
        /// whichever constructor is used.
        /// </summary>
        private AuthenticationTypeEnum authenticationType = AuthenticationTypeEnum.Automatic;        
        public AuthenticationTypeEnum AuthenticationType
        {
            get { return this.authenticationType; }
            set { this.authenticationType = value; }
        }
        private LocationTypeEnum locationType = LocationTypeEnum.Disk;
        public LocationTypeEnum LocationType
        {
            get { return this.locationType; }
            set { this.locationType = value; }
        }
        private string password;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        private string domain;

        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        public static IDocumentInformation CreateLocation(string p)
        {
            return new DocumentLocation(p);
        }
        /// <summary>
        /// Wraps each string as a Disk location with no credentials, in array order; a null array
        /// throws from the foreach.
        /// </summary>
        public static List<IDocumentInformation> CreateLocations(string[] p)
        {
            var locations = new List<IDocumentInformation>();
            foreach (var item in p)
            {
                locations.Add(new DocumentLocation(item));
            }
            return locations;
        }
    }
}
