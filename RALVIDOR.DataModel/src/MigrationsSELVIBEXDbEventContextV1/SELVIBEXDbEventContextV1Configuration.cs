/*
 * Migration settings for the SELVIBEXDbEventContextV1 context, which read its migration classes
 * from the MigrationsSELVIBEXDbEventContextV1 directory.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbEventContextV1
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;


    internal sealed class SELVIBEXDbEventContextV1Configuration : DbMigrationsConfiguration<RALVIDOR.DataModel.MigrationsSELVIBEXDbEventContextV1.SELVIBEXDbEventContextV1>
    {
        public SELVIBEXDbEventContextV1Configuration()
        {
            // Schema changes come only from explicit migrations such as InitialEventDB.
            AutomaticMigrationsEnabled = false;
            // Tags this context's rows in the migration history table, keeping them apart from
            // other contexts.
            ContextKey = "SELVIBEXDbEvent";
            MigrationsDirectory = @"MigrationsSELVIBEXDbEventContextV1";
        }

        protected override void Seed(RALVIDOR.DataModel.MigrationsSELVIBEXDbEventContextV1.SELVIBEXDbEventContextV1 context)
        {
        }
    }
}
