/*
 * Sets up Entity Framework migrations for SELVIBEXDbSystemContextV1, requiring explicit migration
 * classes and adding no seed data.
 */
using System.Data.Entity.Migrations;

namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbSystemContextV1
{
    internal sealed class SELVIBEXDbSystemContextV1Configuration : DbMigrationsConfiguration<SELVIBEXDbSystemContextV1>
    {
        public SELVIBEXDbSystemContextV1Configuration()
        {
            AutomaticMigrationsEnabled = false;
            // Marks this context's rows in the migrations history table, keeping them apart from
            // other contexts in the same database.
            ContextKey = "SELVIBEXDbSystem";
            MigrationsDirectory = "MigrationsSELVIBEXDbSystemContextV1";
        }

        protected override void Seed(SELVIBEXDbSystemContextV1 context)
        {
        }
    }
}
