namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Supplies a service name for an extended host; the shown contract puts no format on it.
    /// </summary>
    public interface IExtendedHostServiceNameProvider
    {
        string ServiceName { get; }
    }
}
