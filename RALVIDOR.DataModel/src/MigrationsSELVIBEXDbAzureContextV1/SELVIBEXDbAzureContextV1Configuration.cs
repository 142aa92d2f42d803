/*
 * Configures EF6 migrations for the Azure context: migrations run only when written by hand, they
 * are tracked under a fixed key and folder, and no seed data is added.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    public sealed class SELVIBEXDbAzureContextV1Configuration : DbMigrationsConfiguration<SELVIBEXDbAzureContextV1Base>
    {
        public SELVIBEXDbAzureContextV1Configuration()
        {
            AutomaticMigrationsEnabled = false;
            // EF6 records this key in the migrations history table, so changing it makes
            // migrations that were already applied look new.
            ContextKey = "SELVIBEXDbAzure";
            MigrationsDirectory = "MigrationsSELVIBEXDbAzureContextV1";
        }

        protected override void Seed(SELVIBEXDbAzureContextV1Base context)
        {
        }
    }
}
