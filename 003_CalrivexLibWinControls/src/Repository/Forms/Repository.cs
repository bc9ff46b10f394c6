/*
 * Delegates for starting a repository from a source and settings and for a form item callback,
 * plus a shell file-info interop struct.
 */
using System;
using System.Runtime.InteropServices;
using Calrivex.Lib.WinControls.Repository.Classes;


namespace Calrivex.Lib.WinControls.Repository.Forms
{
    public delegate void OnInitRepository(Merlin.ISource source, DefaultRepositorySettings settings);
    public delegate void CallbackDelegate(FrmForm Item);
}

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// ByValTStr with SizeConst marshals an inline fixed buffer of 260 characters, as in the
        /// Windows SHFILEINFO layout; szTypeName holds 80.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
