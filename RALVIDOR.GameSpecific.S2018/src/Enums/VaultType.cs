/*
 * Three vault kinds, each carrying a Description attribute with the same text as its name, which
 * can be read through reflection.
 */
using System.ComponentModel;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum VaultType
    {
        [Description("Force")] Force = 0,
        [Description("Levitate")] Levitate = 1,
        [Description("Boost")] Boost = 2
    }

}
