using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    [Guid("174A0DDA-E9F9-449D-993B-21AB667CA456"), ComImport, TypeIdentifier]
    public interface INetFwProfile
    {
        /// <summary>
        /// Setting this switches the firewall on or off for this profile. DispId 2 must match the
        /// type library.
        /// </summary>
        [DispId(2)]
        bool FirewallEnabled
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
    }
}
