namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class ConfigureAzureDB : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConfigureAzureDB));
        
        string IMigrationMetadata.Id
        {
            get { return "201500000000000_ConfigureAzureDB"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            SqlResource("RALVIDOR.DataModel.SqlScripts.SnapShotIsolationConfiguration.sql", null, true);
        }
        
        public override void Down()
        {
            
        }
    }
}
