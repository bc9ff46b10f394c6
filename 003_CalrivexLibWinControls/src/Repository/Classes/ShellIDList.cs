/*
 * Converts the shell's "Shell IDList Array" clipboard data into file system paths. FromClipboard
 * fetches the stream. FromStream checks the header and each item list with IsValidPidl, copies the
 * bytes to unmanaged memory and asks shell32 for each path.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public class ShellIDList
    {

        [DllImport("shell32.dll")]
        public static extern int SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);
        // Combines two relative PIDLs 
        [DllImport("shell32.dll")]
        public static extern IntPtr ILCombine(IntPtr pidl1, IntPtr pidl2);
        // Frees a PIDL
        [DllImport("shell32.dll")]
        public static extern void ILFree(IntPtr pidl);

        public static string[] FromClipboard()
        {
            MemoryStream memoryStream = (MemoryStream)Clipboard.GetData("Shell IDList Array");
            if (memoryStream == null)
                return new string[0];
            return FromStream(memoryStream);
        }

        public static string[] FromStream(MemoryStream Stream)
        {
            byte[] data = Stream.ToArray();

            if (data.Length < 8)
                return new string[0];

            uint itemCount = BitConverter.ToUInt32(data, 0);
            // The header holds a count and then count+1 offsets, so it needs 8 + 4*count bytes;
            // for example, a count of 2 needs at least 16 bytes.
            if ((ulong)itemCount > (ulong)(data.Length - 8) / 4)
                return new string[0];

            // Index 0 is the parent folder's list and indexes 1..count are the items, hence the
            // inclusive bound.
            for (int k = 0; k <= itemCount; k++)
            {
                if (!IsValidPidl(data, BitConverter.ToUInt32(data, 4 + (4 * k))))
                    return new string[0];
            }

            // The shell functions take pointers, so the buffer is copied to unmanaged memory and
            // freed after the loop.
            IntPtr ptr = Marshal.AllocHGlobal(data.Length);

            Marshal.Copy(data, 0, ptr, data.Length);

            int offset = 4;
            IntPtr pidlFolder = IntPtr.Add(ptr, Marshal.ReadInt32(ptr, offset));
            // A capacity of 260 matches the Windows MAX_PATH limit.
            StringBuilder stringBuilder = new StringBuilder(260);

            SHGetPathFromIDList(pidlFolder, stringBuilder);

            string[] getFilePath = new string[itemCount];

            for (int i = 0; i < itemCount; i++)
            {
                offset += 4;
                IntPtr pidl = IntPtr.Add(ptr, Marshal.ReadInt32(ptr, offset));
                // Item lists are relative to the folder; ILCombine allocates a new absolute list,
                // which ILFree releases after use.
                IntPtr pidlfile = ILCombine(pidlFolder, pidl);
                SHGetPathFromIDList(pidlfile, stringBuilder);
                getFilePath[i] = stringBuilder.ToString();
                ILFree(pidlfile);
            }

            Marshal.FreeHGlobal(ptr);

            return getFilePath;
        }

        private static bool IsValidPidl(byte[] data, uint offset)
        {
            long position = offset;
            // Walks item IDs, each prefixed by its 16-bit byte size. A zero size ends the list,
            // while a size below 2 or running past the data rejects it.
            while (position + 2 <= data.Length)
            {
                int size = BitConverter.ToUInt16(data, (int)position);
                if (size == 0)
                    return true;
                if (size < 2)
                    return false;
                position += size;
            }
            return false;
        }
    }
}
