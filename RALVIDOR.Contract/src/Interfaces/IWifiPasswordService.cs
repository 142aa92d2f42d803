/*
 * Exposes a single read-only NextPassword string.
 */
using System;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IWifiPasswordService
    {
        String NextPassword { get; }
    }
}
