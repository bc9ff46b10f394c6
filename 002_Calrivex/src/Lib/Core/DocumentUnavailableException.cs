/*
 * Exception raised when a document cannot be used, optionally carrying that document's location
 * and login data.
 */
using System;

namespace Calrivex.Lib.Core
{
    public class DocumentUnavailableException : Exception
    {
        public DocumentUnavailableException() { }
        public DocumentUnavailableException(string message) : base(message) { }
        public DocumentUnavailableException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// None of the constructors fill this; whoever throws must set the property for handlers to
        /// see which document failed.
        /// </summary>
        private IDocumentInformation documentConfiguration;

        public IDocumentInformation DocumentConfiguration
        {
            get { return documentConfiguration; }
            set { documentConfiguration = value; }
        }
    }
}
