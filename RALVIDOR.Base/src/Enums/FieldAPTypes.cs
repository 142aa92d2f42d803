/*
 * Picks the field access point hardware model, with values 0 to 2 in declaration order.
 */
namespace RALVIDOR.Base.Enums
{
    public enum FieldAPTypes
    {
        Cisco1250,
        Cisco3600,
        LinksysWRT1900
    }
}
