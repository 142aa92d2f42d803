namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Implementation must provide LOCALDB\InstanceName if installed
    /// LOCALDB<span>\</span>InstanceName
    /// LOCALDB<span>\</span>FieldTestRALVIDOR
    /// 
    /// </summary>
    public interface IExtended64HostServiceNameProvider
    {
        /// <summary>
        /// Implementations return a LOCALDB instance name in the form shown above when one is
        /// installed.
        /// </summary>
        string ServiceName { get; }
    }
}
