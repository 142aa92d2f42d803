/*
 * Creates the first schema for an Entity Framework 6 code-first migration and removes it again. Up
 * builds four tables: an API authorization table keyed by a Guid with a unique user name, a
 * service authorization table keyed by machine name, a configuration table with a two-column key,
 * and a token cache table with a database-generated key. Down drops the index and all four tables.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureCentralContextV1
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialAzureCentralDB : DbMigration
    {
        public override void Up()
        {
            // UserName is required, capped at 255 characters and uniquely indexed, so inserting a
            // second row with an existing user name fails.
            CreateTable(
                "dbo.ExtApiAuth",
                c => new
                    {
                        AuthorizationKey = c.Guid(nullable: false),
                        UserName = c.String(nullable: false, maxLength: 255),
                        AuthorizationToken = c.String(),
                        Archived = c.Boolean(nullable: false),
                        Description = c.String(),
                        ModifiedHostname = c.String(),
                        DBArchived = c.Boolean(nullable: false),
                        LastUsed = c.DateTime(),
                        LastUsedHostname = c.String(),
                        Enabled = c.Boolean(nullable: false),
                        ReadOnly = c.Boolean(nullable: false),
                        DBCreated = c.DateTime(nullable: false),
                        CreatedUsername = c.String(maxLength: 50),
                        DBModified = c.DateTime(),
                        ModifiedUsername = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.AuthorizationKey)
                .Index(t => t.UserName, unique: true);
            
            // MachineName is the primary key, so each machine can have at most one token row.
            CreateTable(
                "dbo.SyncServiceAuth",
                c => new
                    {
                        MachineName = c.String(nullable: false, maxLength: 128),
                        Token = c.String(),
                        Enabled = c.Boolean(nullable: false),
                        DBCreated = c.DateTime(nullable: false),
                        CreatedUsername = c.String(maxLength: 50),
                        DBModified = c.DateTime(),
                        ModifiedUsername = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.MachineName);
            
            // The key is the pair of columns: ("Timeout", "A") and ("Timeout", "B") can both
            // exist, but a second ("Timeout", "A") is rejected.
            CreateTable(
                "dbo.SystemConfigValue",
                c => new
                    {
                        ConfigKey = c.String(nullable: false, maxLength: 128),
                        ConfigId = c.String(nullable: false, maxLength: 128),
                        ConfigValue = c.String(),
                    })
                .PrimaryKey(t => new { t.ConfigKey, t.ConfigId });
            
            // The identity column makes the database assign UserTokenCacheId; webUserUniqueId and
            // cacheBits are nullable and have no length cap.
            CreateTable(
                "dbo.UserTokenCache",
                c => new
                    {
                        UserTokenCacheId = c.Int(nullable: false, identity: true),
                        webUserUniqueId = c.String(),
                        cacheBits = c.Binary(),
                        LastWrite = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.UserTokenCacheId);
            
        }
        
        public override void Down()
        {
            // The UserName index is dropped before its table, undoing Up's steps from last to
            // first.
            DropIndex("dbo.ExtApiAuth", new[] { "UserName" });
            DropTable("dbo.UserTokenCache");
            DropTable("dbo.SystemConfigValue");
            DropTable("dbo.SyncServiceAuth");
            DropTable("dbo.ExtApiAuth");
        }
    }
}
