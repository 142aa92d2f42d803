using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
	/// <summary>
	/// Interface for INetFwPolicy.
	/// </summary>
    
	[Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC"), ComImport, TypeIdentifier]
    public interface INetFwPolicy
    {
        /// <summary>
        /// Only CurrentProfile is declared. The getter returns a COM interface pointer marshalled
        /// as INetFwProfile.
        /// </summary>
        [DispId(1)]
        INetFwProfile CurrentProfile
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
