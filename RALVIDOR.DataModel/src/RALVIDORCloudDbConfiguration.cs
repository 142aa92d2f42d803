/*
 * Chooses the Entity Framework execution strategy for SQL Server commands: the retrying SQL Azure
 * strategy normally, or the non-retrying default one while SuspendExecutionStrategy is true for
 * the current logical call context.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;
using System.Runtime.Remoting.Messaging;
namespace RALVIDOR.DataModel
{
    public class RALVIDORCloudDbConfiguration : DbConfiguration
    {
        public RALVIDORCloudDbConfiguration()
        {
            this.SetExecutionStrategy("System.Data.SqlClient", () => SuspendExecutionStrategy
                ? (IDbExecutionStrategy)new DefaultExecutionStrategy()
                : new SqlAzureExecutionStrategy());
        }

        public static bool SuspendExecutionStrategy
        {
            get
            {
                // An unset slot reads as null, so the flag defaults to false.
                var v = (bool?)CallContext.LogicalGetData("SuspendExecutionStrategy");
                if (v.HasValue == false)
                    return false;
                return v.GetValueOrDefault();
            }
            set { CallContext.LogicalSetData("SuspendExecutionStrategy", value); }
        }
    }
}
