/*
 * Declares an EF DbConfiguration with no overrides, and an initializer for
 * SELVIBEXDbEventContextV1 that leaves the database untouched when invoked.
 */
namespace RALVIDOR.DataModel
{
    public class SELVIBEXDbEventConfigurationV1 : System.Data.Entity.DbConfiguration
    {
        public SELVIBEXDbEventConfigurationV1()
        {
        }
    }

    public class SELVIBEXDbEventInitializerV1 : System.Data.Entity.IDatabaseInitializer<SELVIBEXDbEventContextV1>
    {
        public void InitializeDatabase(SELVIBEXDbEventContextV1 context)
        {
        }
    }
}
