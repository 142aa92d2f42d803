/*
 * Off or Active setting for a boiler serializer, written per alliance through the field-test
 * properties of IGameSpecificPLCService.
 */
namespace RALVIDOR.GameSpecific.S2017.Enums
{
    public enum BoilerSerializerType
    {
        Off,
        Active
    }
}
