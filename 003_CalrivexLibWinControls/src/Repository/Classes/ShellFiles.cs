using System;
using System.IO;
using System.Text;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    /// <summary>
    /// Reads values from INI text files such as the .website files of web links.
    /// </summary>
    public static class INIFile
    {
        /// <summary>
        /// The value of Key in [Section]; names are compared ignoring case. Empty when the file,
        /// the section or the key is missing.
        /// </summary>
        public static string Read(string FileName, string Section, string Key)
        {
            if (!System.IO.File.Exists(FileName))
                return "";
            bool inSection = false;
            foreach (string raw in System.IO.File.ReadAllLines(FileName))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.Contains("="))
                {
                    int eq = line.IndexOf('=');
                    if (string.Equals(line.Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }

    /// <summary>
    /// Windows shell links (.lnk files).
    /// </summary>
    public static class FileSystemLink
    {
        public static class IShellLink
        {
            private const int HasLinkTargetIDList = 0x1;
            private const int HasLinkInfo = 0x2;
            private const int VolumeIDAndLocalBasePath = 0x1;
            private const int CommonNetworkRelativeLinkAndPathSuffix = 0x2;

            /// <summary>
            /// The path the link points at, read from the link file's LinkInfo block (a local path
            /// or a network share path). A link that cannot be read gives its own path without the
            /// .lnk extension, a place where nothing exists.
            /// </summary>
            public static string ResolveShortcut(string LinkPath)
            {
                try
                {
                    byte[] data = System.IO.File.ReadAllBytes(LinkPath);
                    int flags = BitConverter.ToInt32(data, 0x14);
                    int pos = BitConverter.ToInt32(data, 0);
                    if ((flags & HasLinkTargetIDList) != 0)
                        pos += 2 + BitConverter.ToUInt16(data, pos);
                    if ((flags & HasLinkInfo) != 0)
                    {
                        int infoFlags = BitConverter.ToInt32(data, pos + 8);
                        string suffix = ReadString(data, pos + BitConverter.ToInt32(data, pos + 24));
                        if ((infoFlags & VolumeIDAndLocalBasePath) != 0)
                            return ReadString(data, pos + BitConverter.ToInt32(data, pos + 16)) + suffix;
                        if ((infoFlags & CommonNetworkRelativeLinkAndPathSuffix) != 0)
                        {
                            int net = pos + BitConverter.ToInt32(data, pos + 20);
                            string share = ReadString(data, net + BitConverter.ToInt32(data, net + 8));
                            return suffix == "" ? share : share + "\\" + suffix;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return Path.ChangeExtension(LinkPath, null);
            }

            private static string ReadString(byte[] data, int start)
            {
                int end = start;
                while (end < data.Length && data[end] != 0)
                    end++;
                return Encoding.Default.GetString(data, start, end - start);
            }
        }
    }
}
