/*
 * Vault states in which values 0 to 3 equal the cube count in each name, followed by powerup and
 * Disabled states.
 */
namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum VaultStateType
    {
        Cubes0 = 0,
        Cubes1 = 1,
        Cubes2 = 2,
        Cubes3 = 3,
        PowerupPlayed = 4,
        PowerupQueued = 5,
        Disabled = 6
    }
}
