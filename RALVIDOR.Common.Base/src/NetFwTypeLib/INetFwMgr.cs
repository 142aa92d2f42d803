using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
	/// <summary>
	/// Interface for INetFwMgr.
	/// </summary>

	[Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2"), ComImport, TypeIdentifier]
    public interface INetFwMgr
    {
        /// <summary>
        /// Only LocalPolicy is declared. The Guid and DispId must match the Windows firewall type
        /// library.
        /// </summary>
        [DispId(1)]
        INetFwPolicy LocalPolicy
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
