/*
 * Names the two byte orders, little-endian and big-endian.
 */
namespace RALVIDOR.Match.Module.Services
{
    public enum Endianness
    {
        LittleEndian,
        BigEndian
    }
}
