namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System.Data.Entity.Migrations;
    
    public partial class InitialAzureDB : DbMigration
    {
    }
}
