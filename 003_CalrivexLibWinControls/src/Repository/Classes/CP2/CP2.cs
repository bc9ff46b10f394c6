/*
 * Helpers for reading and patching the XML settings files behind repository items. `GetNode` and
 * `GetAttribute` return the existing child or attribute, or create and attach an empty one, so
 * lookups never yield null but may grow the document. `IsNew` dispatches by file type to checks
 * that load the file and test for empty user or connection fields. `WriteConnection` and
 * `WriteUserData` fill those fields and save. `Objects<T>` is a name-keyed collection that hooks
 * each item's `OnRename`, so a rename moves its dictionary key.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;

using System.IO;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Repository.Classes.CP2
{
	internal class Object
	{
		private string mvarName;
		private string mvarDescription;

		public string Name
		{
			get
			{
				return mvarName;
			}
			// The handler runs before the field changes, so a collection can still find the entry
			// under the old `Name` while moving it.
			set
			{
				if (mvarRename != null)
					mvarRename(this, value);
				mvarName = value;
			}
		}

		public virtual string Description
		{
			get
			{
				return mvarDescription;
			}
			set
			{
				mvarDescription = value;
			}
		}

		/// <summary>
		/// `Parent[Name]` returns the first child element with that name; only when none exists is
		/// a new empty element appended.
		/// </summary>
		public static XmlNode GetNode(XmlNode Parent, string Name)
		{
			XmlNode Result = Parent[Name];
			if (Result == null)
			{
				Result = Parent.OwnerDocument.CreateElement(Name);
				Parent.AppendChild(Result);
			}
			return Result;
		}

		public static XmlAttribute GetAttribute(XmlNode Node, string Name)
		{
			XmlAttribute Result = Node.Attributes[Name];
			if (Result == null)
			{
				Result = Node.OwnerDocument.CreateAttribute(Name);
				Node.Attributes.Append(Result);
			}
			return Result;
		}

		/// <summary>
		/// Only direct children are scanned, and `GetAttribute` adds an empty attribute to each
		/// child that lacks it. When `CaseSensitive` is false, values are also compared after
		/// `ToLower`.
		/// </summary>
		public static XmlNode GetNodeByAttributeValue(XmlNode Parent, string Name, string Value, bool CaseSensitive)
		{
			foreach (XmlNode Result in Parent.ChildNodes)
			{
				if (GetAttribute(Result, Name).Value == Value || (!CaseSensitive && GetAttribute(Result, Name).Value.ToLower() == Value.ToLower()))
				{
					return Result;
				}
			}
			return null;
		}

		public static XmlNode GetUserNode(XmlNode UsersNode)
		{
			XmlNode Result = GetNodeByAttributeValue(UsersNode, "account", Environment.UserDomainName + "\\" + Environment.UserName, false);
			if (Result == null)
			{
				Result = UsersNode.OwnerDocument.CreateElement("User");
				UsersNode.AppendChild(Result);
				GetAttribute(Result, "name").Value = Environment.UserName;
				GetAttribute(Result, "account").Value = Environment.UserDomainName + "\\" + Environment.UserName;
			}
			return Result;
		}


		/// <summary>
		/// Returns true when any of the `Server`, `Database` or `Cube` name attributes is empty or
		/// absent, since absent ones are created empty. For documents these elements sit under
		/// `Editors/QueryEditor`. A load or parse failure is dispatched and gives false.
		/// </summary>
		public static bool HasConnectionData(CPFile Item)
		{
			bool Result = false;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(Item.Path);
				XmlNode Parent = doc.DocumentElement;
				if (Item.CPType == CPFile.CPTypeEnum.Document)
				{
					Parent = GetNode(GetNode(Parent, "Editors"), "QueryEditor");
				}
				Result = ((GetAttribute(GetNode(Parent, "Server"), "name").Value == "") || (GetAttribute(GetNode(Parent, "Database"), "name").Value == "")) || (GetAttribute(GetNode(Parent, "Cube"), "name").Value == "");
			}
			catch (Exception ex)
			{
				RENDARA.DispatchException(ex, true);
			}
			return Result;
		}

		/// <summary>
		/// No exception handling here: load or save failures reach the caller. For documents, the
		/// CDATA query text is appended, so each call adds another section after any existing
		/// query.
		/// </summary>
		internal static void WriteConnection(CPFile Item, Connection Connection)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(Item.Path);
			XmlNode Node = doc.DocumentElement;

			// QueryCommand
			if (Item.CPType == CPFile.CPTypeEnum.Document)
			{
				Node = GetNode(GetNode(Node, "Editors"), "QueryEditor");
				XmlCDataSection Content = doc.CreateCDataSection("select from " + Connection.CubeName);
				GetNode(Node, "QueryCommand").AppendChild(Content);
			}

			GetAttribute(GetNode(Node, "Server"), "name").Value = Connection.ServerName;
			GetAttribute(GetNode(Node, "Database"), "name").Value = Connection.DatabaseName;
			GetAttribute(GetNode(Node, "Cube"), "name").Value = Connection.CubeName;

			doc.Save(Item.Path);

		}

		/// <summary>
		/// Dashboard, Report and ABC files are never treated as new. A CP3 file counts as new when
		/// it is empty, or when reading its length throws, e.g. because the file doesn't exist.
		/// </summary>
		public static bool IsNew(CPFile Item)
		{
			switch (Item.CPType)
			{
				case CPFile.CPTypeEnum.ControlPanel:
					return HasUserData(Item);
				case CPFile.CPTypeEnum.Designer:
					return HasConnectionData(Item);
				case CPFile.CPTypeEnum.Document:
					return HasConnectionData(Item);
				case CPFile.CPTypeEnum.CP3:
					try
					{
						System.IO.FileInfo fi = new FileInfo(Item.Path);
						return (fi.Length == 0);
					}
					catch
					{
					}
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Looks only at the first `User` element under `Users`. An empty or absent `name` gives
		/// true; a load failure is dispatched and gives false.
		/// </summary>
		public static bool HasUserData(CPFile Item)
		{
			bool Result = false;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(Item.Path);
				XmlNode UserNode = GetNode(GetNode(doc.DocumentElement, "Users"), "User");
				return GetAttribute(UserNode, "name").Value == "";
			}
			catch (Exception ex)
			{
				RENDARA.DispatchException(ex, true);
			}
			return Result;
		}

		/// <summary>
		/// Stamps the first `User` element with the current account, unlike `GetUserNode`, which
		/// searches by account. On failure the error is dispatched and the file is left unsaved.
		/// </summary>
		public static void WriteUserData(CPFile Item)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(Item.Path);
				XmlNode UserNode = GetNode(GetNode(doc.DocumentElement, "Users"), "User");
				GetAttribute(UserNode, "name").Value = Environment.UserName;
				GetAttribute(UserNode, "account").Value = Environment.UserDomainName + "\\" + Environment.UserName;
				doc.Save(Item.Path);
			}
			catch (Exception ex)
			{
				RENDARA.DispatchException(ex, true);
			}
		}

		public delegate void RenameHandler(Object Item, string Name);

		/// <summary>
		/// A single handler slot: each `Objects&lt;T&gt;.Add` replaces whatever was set before.
		/// </summary>
		private RenameHandler mvarRename;

		public RenameHandler OnRename
		{
			get
			{
				return mvarRename;
			}
			set
			{
				mvarRename = value;
			}
		}
	}

	/// <summary>
	/// Uses the default string comparer, so names are case-sensitive here, unlike the repository
	/// `Container`.
	/// </summary>
	internal class Objects<T> : IEnumerable<T> where T : Object
	{
		private Dictionary<string, T> mvarDictionary = new Dictionary<string, T>();

		public void Add(T Item)
		{
			// `Dictionary.Add` throws `ArgumentException` for a name already present.
			mvarDictionary.Add(Item.Name, Item);
			Item.OnRename = new Object.RenameHandler(m_Rename);
		}

		public void Remove(T Item)
		{
			mvarDictionary.Remove(Item.Name);
		}

		public void Remove(string Name)
		{
			mvarDictionary.Remove(Name);
		}

		public bool ContainsKey(string key)
		{
			return mvarDictionary.ContainsKey(key);
		}

		public bool ContainsValue(T value)
		{
			return mvarDictionary.ContainsValue(value);
		}

		public int Count
		{
			get
			{
				return mvarDictionary.Count;
			}
		}

		public T this[string Name]
		{
			get
			{
				return mvarDictionary[Name];
			}
		}

		/// <summary>
		/// Called from the `Name` setter before the field changes, so `Item.Name` is still the old
		/// key, e.g. "A" renamed to "B" removes "A" then adds "B".
		/// </summary>
		private void m_Rename(Object Item, string Name)
		{
			mvarDictionary.Remove(Item.Name);
			mvarDictionary.Add(Name, (T)Item);
		}

		System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
		{
			return (System.Collections.Generic.IEnumerator<T>)mvarDictionary.Values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return (System.Collections.IEnumerator)mvarDictionary.Values.GetEnumerator();
		}
	}
}
