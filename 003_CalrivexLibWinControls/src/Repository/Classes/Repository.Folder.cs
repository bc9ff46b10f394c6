/*
 * `Folder` is a `Container` backed by a directory. Its children are read from disk on the first
 * access to `_Objects`: each entry is wrapped by `File.FromInfo` and given a `Group` that sorts
 * folders before files. `Create` makes the directory and adds the item to the list only if the
 * listing is already loaded. `GetNewName` probes the disk rather than the in-memory list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
	public class Folder : Container
	{
		private bool m_ObjectsCreated = false;
		// flag koji kaze da su obekti sa file sistema loadovani

		public Folder(Folder Parent, string Name)
			: base(Parent, Name)
		{
		}

		public Folder(string Folder)
			: base(Folder)
		{

		}

		/// <summary>
		/// When the directory doesn't exist, an empty dictionary is set and the flag stays false,
		/// so the next access tries to list the disk again.
		/// </summary>
		public override Dictionary<string, Object> _Objects
		{
			get
			{
				if (!m_ObjectsCreated)
				{
					DirectoryInfo Folder = new DirectoryInfo(this.Path);
					base._Objects = new Dictionary<string, Object>();
					if (Folder.Exists)
					{
                        // Set before the items are added: Add reads _Objects again.
                        m_ObjectsCreated = true;
                        foreach (FileSystemInfo Info in Folder.GetFileSystemInfos())
                        {
                            var Item = Repository.Classes.File.FromInfo(this, Info);
                            // "01…" sorts before "02…", which puts subfolders ahead of files when
                            // items are ordered by group.
                            Item.Group = (Item is Folder) ? "01Folderi" : "02Fajlovi";
                            
                            base.Add(Item);
                        }
					}
				}
				return base._Objects;
			}
			set
			{
				base._Objects = value;
			}
		}

		/// <summary>
		/// This hides `Container.Create` instead of overriding it, so a call through a `Container`
		/// reference only adds to the list. Before the listing is loaded the item isn't added here,
		/// since the first load picks it up from disk.
		/// </summary>
		public new void Create(Object Item)
		{
			if (!(Directory.Exists(Item.Path)))
				Directory.CreateDirectory(Item.Path);
			if (m_ObjectsCreated)
			{
				Item.Group = (Item is Folder) ? "01Folderi" : "02Fajlovi";
				base.Add(Item);
			}

		}



		public Folder CreateSubFolder(string Name)
		{
			Folder Result = new Folder(this, Name);
			this.Create(Result);
			return Result;
		}

		/// <summary>
		/// `Extension` is ignored and only existing directories are checked, e.g. "New Folder",
		/// then "New Folder 1", "New Folder 2".
		/// </summary>
		public override string GetNewName(string Template, string Extension)
		{
			int Counter = 0;
			string Result = Template;
			while (Directory.Exists(this.Path + @"\" + Result))
			{
				Counter++;
				Result = Template + " " + Convert.ToString(Counter);
			}
			return Result;
		}
	}
}
