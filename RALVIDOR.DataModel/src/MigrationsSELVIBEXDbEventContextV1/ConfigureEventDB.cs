/*
 * Entity Framework migration that runs an embedded SQL script on upgrade and undoes nothing on
 * downgrade.
 */
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbEventContextV1
{
    public sealed partial class ConfigureEventDB : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            // The name is looked up as an embedded manifest resource in this assembly.
            SqlResource("RALVIDOR.DataModel.SqlScripts.SnapShotIsolationConfiguration.sql");
        }
        
        public override void Down()
        {
        }
    }
}
