/*
 * Reads and writes registered connection entries held in an XML settings file.
 * `Connection.FromXml` picks a plain `Connection` or a `SoapConnection` from the `type` attribute
 * of a nested `Connection` element, then fills the shared fields; `ToNode` writes the same layout
 * back. `Connections.FromFile` loads the file, finds the current user's element under `Users`, and
 * turns each child of its `RegisteredConnections` into an entry keyed by `Name`. Every lookup goes
 * through `Object.GetNode`/`GetAttribute`, which create missing elements and attributes, so
 * reading also grows the in-memory document, though the file is not saved.
 */
using System;
using System.Xml;

using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using l = System.Linq;
using Ln = System.Linq.Enumerable;
using m = System.Reflection.MethodBase;
using static System.Reflection.Assembly;



namespace Calrivex.Lib.WinControls.Repository.Classes.CP2
{
    internal class Connection : Object
    {
		private string mvarDomainName;
		private string mvarServerName;
		private string mvarInstanceName;
		private string mvarDatabaseName;
		private string mvarCubeName;
		private DateTime mvarRegistrationDate;
		private string mvarUserName;
		private string mvarPassword;

		/// <summary>
		/// Missing child elements are created empty by `GetNode`, so every string field comes back
		/// as "" rather than null when the file lacks it.
		/// </summary>
		public static Connection FromXml(XmlNode Node)
		{
			Connection Result = null;
			XmlNode CP3Connection = Node["Connection"];
			if (CP3Connection != null)
			{
				XmlAttribute attrCPType = Object.GetAttribute(CP3Connection, "type");
				// A missing `type` attribute is created with an empty value, so it falls to the
				// default case and yields a plain `Connection`.
				switch (attrCPType.Value)
				{
					case "SOAP":
						Result = new SoapConnection();
						SoapConnection SoapConnection = (SoapConnection)Result;
						SoapConnection.URI = Object.GetNode(CP3Connection, "Uri").InnerText;
						SoapConnection.Proxy = Object.GetNode(CP3Connection, "Proxy").InnerText;
						SoapConnection.SoapUserName = Object.GetNode(CP3Connection, "Username").InnerText;
						SoapConnection.DataSourceInfo = Object.GetNode(CP3Connection, "DataSourceInfo").InnerText;
						SoapConnection.ServerType = Object.GetNode(CP3Connection, "ServerType").InnerText;
						break;
					default:
						Result = new Connection();
						break;
				}
			}
			else
			{
				Result = new Connection();
			}
			// Shared fields are read from the outer node for both kinds, so a `SoapConnection`
			// also carries the server, database and cube values.
			Result.Name = Object.GetNode(Node, "DisplayName").InnerText;
			Result.DomainName = Object.GetNode(Node, "DomainName").InnerText;
			Result.ServerName = Object.GetNode(Node, "ServerName").InnerText;
			Result.InstanceName = Object.GetNode(Node, "InstanceName").InnerText;
			Result.DatabaseName = Object.GetNode(Node, "DatabaseName").InnerText;
			Result.CubeName = Object.GetNode(Node, "CubeName").InnerText;
			Result.Username = Object.GetNode(Node, "UserName").InnerText;
			Result.Password = Object.GetNode(Node, "Password").InnerText;
			// A date that fails to parse is passed to `RENDARA.DispatchException`, and
			// `RegistrationDate` keeps `default(DateTime)`; an empty element also leaves the
			// default.
			try
			{
				string RegistrationDate = Object.GetNode(Node, "RegistrationDate").InnerText;
				if (!string.IsNullOrEmpty(RegistrationDate))
					Result.RegistrationDate = XmlConvert.ToDateTime(RegistrationDate, XmlDateTimeSerializationMode.Unspecified);
			}
			catch (Exception ex)
			{
				RENDARA.DispatchException(ex, true);
			}
			return Result;
		}

		/// <summary>
		/// Each `GetNode` call creates the element when absent, so this can fill an empty node as
		/// well as update an existing one.
		/// </summary>
		public static void ToNode(XmlNode Node, Connection Item)
		{
			Object.GetNode(Node, "DisplayName").InnerText = Item.Name;
			Object.GetNode(Node, "DomainName").InnerText = Item.DomainName;
			Object.GetNode(Node, "ServerName").InnerText = Item.ServerName;
			Object.GetNode(Node, "InstanceName").InnerText = Item.InstanceName;
			Object.GetNode(Node, "DatabaseName").InnerText = Item.DatabaseName;
			Object.GetNode(Node, "CubeName").InnerText = Item.CubeName;
			Object.GetNode(Node, "UserName").InnerText = Item.Username;
			Object.GetNode(Node, "Password").InnerText = Item.Password;
			Object.GetNode(Node, "RegistrationDate").InnerText = Convert.ToString(Item.RegistrationDate);
			if (Item is SoapConnection)
			{
				SoapConnection SoapConnection = (SoapConnection)Item;
				// The SOAP fields are written inside a Connection child typed "SOAP", as FromXml
				// reads them.
				XmlNode CP3Connection = Object.GetNode(Node, "Connection");
				((XmlElement)CP3Connection).SetAttribute("type", "SOAP");
				Object.GetNode(CP3Connection, "Uri").InnerText = SoapConnection.URI;
				Object.GetNode(CP3Connection, "Proxy").InnerText = SoapConnection.Proxy;
				Object.GetNode(CP3Connection, "Username").InnerText = SoapConnection.SoapUserName;
				Object.GetNode(CP3Connection, "DataSourceInfo").InnerText = SoapConnection.DataSourceInfo;
				Object.GetNode(CP3Connection, "ServerType").InnerText = SoapConnection.ServerType;
			}
		}

        /// <summary>
        /// With no stored description, the text is built from the connection, e.g. server "srv",
        /// instance "", database "Sales", cube "Budget" gives "srv;Sales;Budget".
        /// </summary>
        public override string Description
        {
            get
            {
                if (base.Description == null)
                    return ServerAndInstance + ";" + DatabaseName + ";" + CubeName;
                else
                    return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

		public string DomainName
		{
			get
			{
				return mvarDomainName;
			}
			set
			{
				mvarDomainName = value;
			}
		}

		public string ServerName
		{
			get
			{
				return mvarServerName;
			}
			set
			{
				mvarServerName = value;
			}
		}

		public string InstanceName
		{
			get
			{
				return mvarInstanceName;
			}
			set
			{
				mvarInstanceName = value;
			}
		}

		/// <summary>
		/// Only an empty string counts as no instance: "srv" with "SQL1" gives "srv\SQL1", while a
		/// null `InstanceName` takes the second branch and gives "srv\".
		/// </summary>
		public string ServerAndInstance
		{
			get
			{
				if (InstanceName == "")
					return ServerName;
				else
					return ServerName + "\\" + InstanceName;
			}
		}

		public string DatabaseName
		{
			get
			{
				return mvarDatabaseName;
			}
			set
			{
				mvarDatabaseName = value;
			}
		}

		public string CubeName
		{
			get
			{
				return mvarCubeName;
			}
			set
			{
				mvarCubeName = value;
			}
		}

		public DateTime RegistrationDate
		{
			get
			{
				return mvarRegistrationDate;
			}
			set
			{
				mvarRegistrationDate = value;
			}
		}

		public string Username
		{
			get
			{
				return mvarUserName;
			}
			set
			{
				mvarUserName = value;
			}
		}

		public string Password
		{
			get
			{
				return mvarPassword;
			}
			set
			{
				mvarPassword = value;
			}
		}
	}

	internal class SoapConnection : Connection
	{
		private string mvarURI;
		private string mvarProxy;
		private string mvarSoapUserName;
		private string mvarDataSourceInfo;
		private string mvarServerType;

        /// <summary>
        /// `base.Description` is `Connection`'s getter, so a null stored description still yields
        /// the server/database/cube text; the URI is shown only when the stored description is "".
        /// </summary>
        public override string Description
        {
            get
            {
                if (base.Description == "")
                    return URI;
                else
                    return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

		public string URI
		{
			get
			{
				return mvarURI;
			}
			set
			{
				mvarURI = value;
			}
		}

		public string Proxy
		{
			get
			{
				return mvarProxy;
			}
			set
			{
				mvarProxy = value;
			}
		}

		public string SoapUserName
		{
			get
			{
				return mvarSoapUserName;
			}
			set
			{
				mvarSoapUserName = value;
			}
		}

		public string DataSourceInfo
		{
			get
			{
				return mvarDataSourceInfo;
			}
			set
			{
				mvarDataSourceInfo = value;
			}
		}

		public string ServerType
		{
			get
			{
				return mvarServerType;
			}
			set
			{
				mvarServerType = value;
			}
		}
	}

    /// <summary>
    /// Keyed by connection `Name` through `Objects&lt;T&gt;`, so names compare case-sensitively.
    /// </summary>
    internal class Connections : Objects<Connection>
    {
	    /// <summary>
	    /// Setting `XmlResolver` to null stops the load from fetching external DTDs or entities.
	    /// Entries whose `Name` is already present are skipped, so the first one wins and `Add`
	    /// never meets a duplicate key.
	    /// </summary>
	    public static Connections FromFile(string Filename)
	    {
		    XmlDocument cp3File = new XmlDocument();
		    cp3File.XmlResolver = null;
		    cp3File.Load(Filename);

		    Connections oResult = new Connections();
		    // `GetUserNode` matches the current Windows account case-insensitively and creates a
		    // `User` element when none matches, in which case the loop finds no children and the
		    // result is empty.
		    XmlNode usersNode = Object.GetNode(cp3File.DocumentElement, "Users");
		    foreach (XmlNode node in Object.GetNode(Object.GetUserNode(usersNode), "RegisteredConnections").ChildNodes)
		    {
			    var item = Connection.FromXml(node);
			    if (!oResult.ContainsKey(item.Name))
				    oResult.Add(item);
		    }

		    return oResult;
	    }


	    public static Connections FromRepository()
	    {
		    return FromFile(RepositoryFilename);
	    }

	    public static string RepositoryFilename
	    {
		    get
		    {
					return Path.Combine(Application.CP2ClientFolder, "RegisteredConnections.spm-cfg");
		    }
	    }
    }
}
