/*
 * Declares an EF DbConfiguration with no overrides, and an initializer for
 * SELVIBEXDbSystemContextV1 that creates the database only when it does not already exist.
 */
namespace RALVIDOR.DataModel
{
    public class SELVIBEXDbSystemConfigurationV1 : System.Data.Entity.DbConfiguration
    {
        public SELVIBEXDbSystemConfigurationV1()
        {
        }
    }

    public class SELVIBEXDbSystemInitializerV1 : System.Data.Entity.IDatabaseInitializer<SELVIBEXDbSystemContextV1>
    {
        public void InitializeDatabase(SELVIBEXDbSystemContextV1 context)
        {
            context.Database.CreateIfNotExists();
        }
    }
}
