/*
 * Maps files and folders on disk to repository nodes and carries out file operations on them.
 * `FromInfo` picks `Folder`, `Shortcut`, `WebLink`, `CPFile` or plain `File` from the entry kind
 * and extension. A file's icon comes from its extension, except for repository link files, whose
 * icon follows the document type read from inside the file. `Delete` and `Rename` act on disk;
 * rename then updates the tree through `Object.Rename`. `Copy` and `Move` share one routine that
 * settles name clashes by option and records unresolved ones in a conflicts list. `XmlFile` loads
 * its XML once on first use, and `CPFile` fixes a document type at construction that selects its
 * icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

using System.IO;


using Calrivex.XmlSerialization;
using Calrivex.Lib.WinControls.Repository.Forms;
using static Calrivex.Lib.WinControls.Repository.Controls.Desktop;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public class File : Object
    {
		private string mvarExtension;

		/// <summary>
		/// The base constructor assigns the name field directly, so the overriding `Name` setter
		/// does not run and `Extension` comes from this argument.
		/// </summary>
		public File(Folder Parent, string Name, string Extension)
			: base(Parent, Name)
		{
			mvarExtension = Extension;
		}


		public string GetFilenameWithoutExtension()
		{
			return System.IO.Path.GetFileNameWithoutExtension(this.Name);
		}

		/// <summary>
		/// The extension is re-derived from the new name, e.g. "a.txt" sets ".txt", and a name
		/// without a dot sets "".
		/// </summary>
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				mvarExtension = System.IO.Path.GetExtension(value);
				base.Name = value;
			}
		}


		public string Extension
		{
			get
			{
				return mvarExtension;
			}
		}

		/// <summary>
		/// Extensions are matched after `ToLower`, but the entry's own `Name` and `Extension` are
		/// passed on unchanged. Organization and repository link files get a plain `File`, the same
		/// as unknown extensions.
		/// </summary>
		public static Object FromInfo(Folder Container, System.IO.FileSystemInfo Info)
		{
			Object Result;

			if (Info is System.IO.DirectoryInfo)
			{
				Result = new Folder(Container, Info.Name);
			}
			else
			{
				switch (Info.Extension.ToLower())
				{
					case ".lnk":
						Result = new Shortcut(Container, Info.Name);
						break;
					case ".website":
						Result = new WebLink(Container, Info.Name);
						break;
					case ".dyndoc-cfg":
						Result = new CPFile(Container, Info.Name, Info.Extension, CPFile.CPTypeEnum.Document);
						break;
					case ".sreport-cfg":
						Result = new CPFile(Container, Info.Name, Info.Extension, CPFile.CPTypeEnum.Report);
						break;
					case ".abcanalysis-cfg":
						Result = new CPFile(Container, Info.Name, Info.Extension, CPFile.CPTypeEnum.ABC);
						break;
					case ".controlpanel-cfg":
						Result = new CPFile(Container, Info.Name, Info.Extension, CPFile.CPTypeEnum.ControlPanel);
						break;
					case ".dashboard-cfg":
						Result = new CPFile(Container, Info.Name, Info.Extension, CPFile.CPTypeEnum.Dashboard);
						break;
					case ".designer-cfg":
						Result = new CPFile(Container, Info.Name, Info.Extension, CPFile.CPTypeEnum.Designer);
						break;
					case ".organization-cfg":
						Result = new File(Container, Info.Name, Info.Extension);
						break;
					case ".cpa":
					case ".analysis":
						Result = new CPFile(Container, Info.Name, Info.Extension, CPFile.CPTypeEnum.CP3);
						break;
					case ".repositorylink":
						Result = new File(Container, Info.Name, Info.Extension);
						break;
					default:
						Result = new File(Container, Info.Name, Info.Extension);
						break;
				}
			}
			return Result;
		}


		public override System.Drawing.Icon Icon
		{
			get
			{
				// The suffix is "." plus the `RepositoryLink` type name in lower case. The file is
				// deserialized on every read of `Icon`.
				if (this.Path.ToLower().EndsWith("." + typeof(Calrivex.Merlin.RepositoryLink).Name.ToLower()))
				{
					Calrivex.XmlSerialization.Deserializer deserializer = new Deserializer();
					Calrivex.Merlin.RepositoryLink mrl = (Calrivex.Merlin.RepositoryLink)deserializer.Deserialize(this.Path);
					
					string mvarFilename = "";

					// Document types not listed leave the extension "", which is what
					// `GetExtensionIcon` then receives.
					switch (mrl.DocumentType)
					{
						case "DynamicDocument": mvarFilename = ".dyndoc-cfg"; break;
						case "StaticDocument": mvarFilename = ".sreport-cfg"; break;
						case "ControlPanel": mvarFilename = ".controlpanel-cfg"; break;
						case "ABCAnalysis": mvarFilename = ".abcanalysis-cfg"; break;
						case "Dashboard": mvarFilename = ".dashboard-cfg"; break;
						case "Designer": mvarFilename = ".designer-cfg"; break;
						case "Analysis": mvarFilename = ".RepositoryLink"; break;
						default:
							break;
					
					}

					return Application.GetExtensionIcon(mvarFilename, new System.Drawing.Size(48, 48));
				}

				else
				{
					return Application.GetExtensionIcon(mvarExtension, new System.Drawing.Size(48, 48));
				}
			}
			set
			{
				//No settings here
			}
		}

		/// <summary>
		/// Only the file on disk is removed; the parent's dictionary entry is not touched here.
		/// </summary>
		public override void Delete()
		{
			System.IO.File.Delete(this.Path);
		}

		/// <summary>
		/// The comparison is case-sensitive, so a case-only change still moves the file. If
		/// `MoveTo` throws, `base.Rename` is not reached and the tree keeps the old name.
		/// </summary>
		public override void Rename(string Name)
		{
			if (Name != this.Name)
			{
				FileInfo fileInfo = new FileInfo(this.Path);
				fileInfo.MoveTo(fileInfo.Directory + @"\" + Name);
				base.Rename(Name);
			}
		}

		public static void Copy(string Source, string Destination, FrmCopyReplace.CopyReplaceEnum Option, List<FileConflict> Conflicts)
		{
			m_MoveOrCopy(Source, Destination, Option, Conflicts, false);
		}

		public static void Move(string Source, string Destination, FrmCopyReplace.CopyReplaceEnum Option, List<FileConflict> Conflicts)
		{
			m_MoveOrCopy(Source, Destination, Option, Conflicts, true);
		}

		/// <summary>
		/// Without a clash, the source goes straight to `Destination`. On a clash, `Unknown`
		/// numbers the copy when source and target share a folder and otherwise records a conflict
		/// and stops; `DontCopy` stops; `KeepBothFiles` numbers the copy; any other option keeps
		/// the name and overwrites.
		/// </summary>
		private static void m_MoveOrCopy(string Source, string Destination, FrmCopyReplace.CopyReplaceEnum Option, List<FileConflict> Conflicts, bool Move)
		{
			string mvarFilename = System.IO.Path.GetFileName(Destination);
			string mvarDirectory = System.IO.Path.GetDirectoryName(Destination);
			string mvarExtension = System.IO.Path.GetExtension(mvarFilename);

			string mvarDestinationFile = System.IO.Path.Combine(mvarDirectory, mvarFilename);

			// pravilo u slucaju konflikta
			if (System.IO.File.Exists(mvarDestinationFile))
			{
				if (Option == FrmCopyReplace.CopyReplaceEnum.Unknown)
				{
					// Copying or moving within the same folder onto an existing name is resolved
					// automatically instead of being reported.
					if (mvarDirectory == System.IO.Path.GetDirectoryName(Source))
					{
						string BaseName = System.IO.Path.GetFileNameWithoutExtension(mvarDestinationFile);
						int Counter = 1;

						// Numbering starts at 1, e.g. with "Report.txt" and "Report 1.txt" present
						// the target becomes "Report 2.txt".
						while (System.IO.File.Exists(mvarDirectory + "\\" + BaseName + " " + System.Convert.ToString(Counter) + mvarExtension))
							Counter++;

						mvarDestinationFile = mvarDirectory + "\\" + BaseName + " " + System.Convert.ToString(Counter) + mvarExtension;
					}
					else
					{
						// Unresolved clashes are handed back through `Conflicts`; nothing is
						// written for this file.
						Conflicts.Add(new FileConflict(Source, mvarDestinationFile));
						mvarDestinationFile = "";
						return;
					}

				}
				else if (Option == FrmCopyReplace.CopyReplaceEnum.DontCopy)
				{
					mvarDestinationFile = "";
					return;
				}
				else if (Option == FrmCopyReplace.CopyReplaceEnum.KeepBothFiles)
				{

					string BaseName = System.IO.Path.GetFileNameWithoutExtension(mvarDestinationFile);
					int Counter = 1;

					while (System.IO.File.Exists(mvarDirectory + "\\" + BaseName + " " + System.Convert.ToString(Counter) + mvarExtension))
						Counter++;

					mvarDestinationFile = mvarDirectory + "\\" + BaseName + " " + System.Convert.ToString(Counter) + mvarExtension;
				}
			}

			if (mvarDestinationFile != "")
			{
				if (Move)
				{
					// File.Move throws if the target exists, so an existing target is removed first.
					if (System.IO.File.Exists(mvarDestinationFile) && !string.Equals(System.IO.Path.GetFullPath(Source), System.IO.Path.GetFullPath(mvarDestinationFile), StringComparison.OrdinalIgnoreCase))
						System.IO.File.Delete(mvarDestinationFile);
					System.IO.File.Move(Source, mvarDestinationFile);

				}
				else
				{
					// Overwrite is on because options other than those handled above leave an
					// existing target in place.
					System.IO.File.Copy(Source, mvarDestinationFile, true);

				}
			}
		}
	}


	public class XmlFile : File
	{
		private XmlDocument mvarDocument;

		public XmlFile(Folder Parent, string Name, string Extension)
			: base(Parent, Name, Extension)
		{
		}

		/// <summary>
		/// Loaded once and cached, so later changes to the file on disk are not seen through this
		/// instance.
		/// </summary>
		public XmlDocument Document
		{
			get
			{
				if (mvarDocument == null)
				{
					mvarDocument = new XmlDocument();
					mvarDocument.XmlResolver = null;
					mvarDocument.Load(this.Path);
				}
				return mvarDocument;
			}
		}
	}

    public class CPFile : XmlFile
    {
        public enum CPTypeEnum
        {
            ControlPanel,
            Designer,
            Document,
            Dashboard,
            Report,
            ABC,
            CP3
        }

		/// <summary>
		/// The default is always overwritten by the constructor argument.
		/// </summary>
		private CPTypeEnum mvarCPType = CPTypeEnum.ControlPanel;

        public CPFile(Folder Parent, string Name, string Extension, CPTypeEnum CPType)
            : base(Parent, Name, Extension)
        {
            mvarCPType = CPType;
        }

        public CPTypeEnum CPType
        {
            get
            {
                return mvarCPType;
            }
        }

        /// <summary>
        /// CP3 files share the ABC icon.
        /// </summary>
        public override Icon Icon
        {
            get
            {
                switch (this.CPType)
                {
                    case CPTypeEnum.ABC:
                        return Calrivex.Lib.Resources.Media._1_ABC;
                    case CPTypeEnum.Document:
                        return Calrivex.Lib.Resources.Media._1_Dynamic;
                    case CPTypeEnum.Report:
                        return Calrivex.Lib.Resources.Media._1_Static;
                    case CPTypeEnum.Designer:
                        return Calrivex.Lib.Resources.Media._1_Designer;
                    case CPTypeEnum.Dashboard:
                        return Calrivex.Lib.Resources.Media._1_Dash;
                    case CPTypeEnum.ControlPanel:
                        return Calrivex.Lib.Resources.Media.KontrolniPanelCrveni;
                    case CPTypeEnum.CP3:
                        return Calrivex.Lib.Resources.Media._1_ABC;
                    default:
                        return base.Icon;
                }
            }
            set
            {
                //No settings here
            }
        }
    }
}
