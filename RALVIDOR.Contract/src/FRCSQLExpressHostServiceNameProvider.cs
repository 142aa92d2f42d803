/*
 * Returns the Windows service name for the SQL Server Express named instance FRCSQLEXPRESS, using
 * the MSSQL$ prefix.
 */
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract
{
    public class FRCSQLExpressHostServiceNameProvider : IFRCSQLExpressHostServiceNameProvider
    {
        public string ServiceName => "MSSQL$FRCSQLEXPRESS";
    }
}
