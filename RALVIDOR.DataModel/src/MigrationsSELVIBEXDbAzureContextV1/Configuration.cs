/*
 * Configures Entity Framework migrations for SELVIBEXDbAzureContext: schema changes come only from
 * explicit migration classes kept in the given folder, and Seed adds no data.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<RALVIDOR.DataModel.SELVIBEXDbAzureContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            MigrationsDirectory = @"Migrations\SELVIBEXDbAzureContextV1";
        }

        protected override void Seed(RALVIDOR.DataModel.SELVIBEXDbAzureContext context)
        {
        }
    }
}
