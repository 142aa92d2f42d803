namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbEventContextV1
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.IO;
    using System.Resources;
    using System.Reflection;
  
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class ViewsEventDB : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ViewsEventDB));
    
        string IMigrationMetadata.Id
        {
            get { return "201509291544325_ViewsEventDB"; }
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
            using (Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("RALVIDOR.DataModel.SqlScripts.CreateViews.sql"))
            {
                using (StreamReader streamReader = new StreamReader(resource))
                {
                    string sql = streamReader.ReadToEnd();
                    Sql(string.Format(sql, "SELVIBEX_Prod_2019_V1_System"), true);
                }
            }
        }

        public override void Down()
        {
            SqlResource("RALVIDOR.DataModel.SqlScripts.RemoveViews.sql", null, true);
        }
    }
}
