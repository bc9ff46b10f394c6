using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    /// <summary>
    /// Shares of a computer on the network, read with the Windows network API. Where that API is
    /// absent (Mono on Linux) a computer has no shares.
    /// </summary>
    public static class NetworkShares
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHARE_INFO_1
        {
            public string shi1_netname;
            public uint shi1_type;
            public string shi1_remark;
        }

        internal const int MAX_PREFERRED_LENGTH = -1;
        internal const int NERR_Success = 0;

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(string serverName, int level, out IntPtr bufPtr, int prefMaxLen, out int entriesRead, out int totalEntries, ref int resumeHandle);

        [DllImport("netapi32.dll")]
        internal static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// The shares of the server (a name or "\\name"); empty when it cannot be asked.
        /// </summary>
        public static SHARE_INFO_1[] EnumNetShares(string server)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return new SHARE_INFO_1[0];
            IntPtr buffer = IntPtr.Zero;
            try
            {
                int read, total, resume = 0;
                if (NetShareEnum(server, 1, out buffer, MAX_PREFERRED_LENGTH, out read, out total, ref resume) != NERR_Success)
                    return new SHARE_INFO_1[0];
                SHARE_INFO_1[] result = new SHARE_INFO_1[read];
                int size = Marshal.SizeOf(typeof(SHARE_INFO_1));
                for (int i = 0; i < read; i++)
                    result[i] = (SHARE_INFO_1)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SHARE_INFO_1));
                return result;
            }
            catch (Exception)
            {
                return new SHARE_INFO_1[0];
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                    NetApiBufferFree(buffer);
            }
        }
    }

    /// <summary>
    /// Computers visible on the local network, read with the Windows network API; none where that
    /// API is absent.
    /// </summary>
    public static class Network
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SERVER_INFO_100
        {
            public int sv100_platform_id;
            public string sv100_name;
        }

        private const uint SV_TYPE_WORKSTATION = 0x1;
        private const uint SV_TYPE_SERVER = 0x2;

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetServerEnum(string serverName, int level, out IntPtr bufPtr, int prefMaxLen, out int entriesRead, out int totalEntries, uint serverType, string domain, IntPtr resumeHandle);

        public static ArrayList GetNetworkComputers()
        {
            ArrayList computers = new ArrayList();
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return computers;
            IntPtr buffer = IntPtr.Zero;
            try
            {
                int read, total;
                if (NetServerEnum(null, 100, out buffer, NetworkShares.MAX_PREFERRED_LENGTH, out read, out total, SV_TYPE_WORKSTATION | SV_TYPE_SERVER, null, IntPtr.Zero) != NetworkShares.NERR_Success)
                    return computers;
                int size = Marshal.SizeOf(typeof(SERVER_INFO_100));
                for (int i = 0; i < read; i++)
                    computers.Add(((SERVER_INFO_100)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SERVER_INFO_100))).sv100_name);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                    NetworkShares.NetApiBufferFree(buffer);
            }
            return computers;
        }
    }
}
