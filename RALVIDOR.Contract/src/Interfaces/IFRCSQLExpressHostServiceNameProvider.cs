namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Either multiple possible host names or single
    /// Implementation must provide either  SQLSERVERHOSTNAME\InstanceName or LOCALDB\InstanceName if installed
    /// SQLSERVERHOST<span>\</span>InstanceName
    /// LOCALDB<span>\</span>InstanceName
    /// LOCALDB<span>\</span>FieldTestRALVIDOR
    /// 
    /// </summary>
    public interface IFRCSQLExpressHostServiceNameProvider
    {
        /// <summary>
        /// Implementations return one of the forms listed above, a SQL Server host instance or a
        /// LOCALDB instance.
        /// </summary>
        string ServiceName { get; }
    }
}
