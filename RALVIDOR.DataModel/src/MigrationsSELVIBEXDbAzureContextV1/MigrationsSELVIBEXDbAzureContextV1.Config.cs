#pragma warning disable 1591
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System.Data.Entity.Migrations;

    /// <summary>
    /// Used as part of Code-Based Migrations. This only needs to be done once and contains configuration information. 
    /// http://msdn.com/data/jj591621#configuration 
    /// </summary>
    public partial class Configuration : DbMigrationsConfiguration<prjRALVIDORContext>
    {
        /// <summary>
        /// Migrations only run when added explicitly, because automatic schema changes are turned
        /// off.
        /// </summary>
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            // This key is stored with each applied migration in the history table. Changing it
            // makes the existing history unmatched for this configuration.
            ContextKey = "RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1.Configuration";
        }
    }
}
