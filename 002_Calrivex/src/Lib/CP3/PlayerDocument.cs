using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Core.Parameters;

using System.ServiceProcess;
using System.ServiceModel;
using System.Transactions;
using System.Text.RegularExpressions;
using System.Web;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// a player document
	/// </summary>
	public  class PlayerDocument : List<IPlayerDocument>, IPlayerDocument, IAnalysisDocumentAC, IAnalysisInfo, ISubParticle, IOID
	{
		internal string name;
		/// <summary>
		/// the document's name
		/// </summary>
		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}

		internal string documentID;
		/// <summary>
		/// Group is stored in the documentID field, so code in this assembly reading documentID
		/// gets the group.
		/// </summary>
		public string Group {
			get {
				return documentID;
			}
			set {
				documentID = value;
			}
		}

		/// <summary>
		/// a id. Important to distingush between different usergenerated doc instances in the database
		/// </summary>
		internal IPID id = Calrivex.Lib.Core.PID.NewPID();
		/// <summary>
		/// a id. Important to distingush between different usergenerated doc instances in the database
		/// </summary>
		public IPID Identification {
			get {
				return id;
			}
			// Replaces the id generated at construction; the value is stored unchecked, so null or
			// another document's id is kept as given.
			set {
				id = value;
			}
		}
		
		internal string key;
		public string Key {
			get {
				return key;
			}
			set {
				key = value;
			}
		}

		internal string caption;
		public string Caption {
			get {
				return caption;
			}
			set {
				caption = value;
			}
		}

		internal string description;
		public string Description {
			get {
				return description;
			}
			set {
				description = value;
			}
		}
		
		/// <summary>
		/// Unlike the other backing fields, this one is private, so only DocumentConfiguration
		/// changes it.
		/// </summary>
		IDocumentInformation documentConfiguration;
		public IDocumentInformation DocumentConfiguration {
			get {
				return documentConfiguration;
			}
			set {
				documentConfiguration = value;
			}
		}

		/// <summary>
		/// A player document of its own has no query parameters.
		/// </summary>
		public virtual IQueryParameters Parameters {
			get {
				return null;
			}
		}
	}
}
