/*
 * An Entity Framework 6 code-based migration whose Up step creates four tables: a general object
 * table with audit columns and a rowversion column for concurrency, a name/value settings table
 * with an encryption flag, a scope table with a database-generated Guid key, and a mode-to-feature
 * mapping table with a composite key. Each CreateTable call declares only columns and a primary
 * key, and no foreign keys link these tables, so the calls don't depend on each other's order. The
 * class is partial, so more of this migration can sit beside it.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialAzureDB : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            // The rowversion Version column is set by the database on every insert and update,
            // which lets EF detect conflicting concurrent edits.
            CreateTable(
                "RMV.BasicObjects",
                c => new
                    {
                        ID = c.Guid(nullable: false),
                        ModifiedBy = c.Guid(nullable: false),
                        CompanyID = c.Guid(),
                        DepartmentID = c.Guid(),
                        JObjectsString = c.String(),
                        ModifiedByName = c.String(),
                        DepartmentName = c.String(),
                        CompanyName = c.String(),
                        CreatedTimestamp = c.DateTime(),
                        CreateBy = c.String(),
                        ModifiedTimestamp = c.DateTime(),
                        ScopeID = c.String(),
                        IsActive = c.Boolean(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        Version = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    })
                .PrimaryKey(t => t.ID);
            
            // Name is required but not declared unique here, so duplicate names are accepted.
            // ModifiedTimestamp is non-nullable while CreatedTimestamp is nullable, so every
            // insert must supply a modification time.
            CreateTable(
                "dbo.RMU.SystemObjects",
                c => new
                    {
                        ID = c.Guid(nullable: false),
                        Name = c.String(nullable: false, maxLength: 255),
                        Value = c.String(),
                        IsEncrypt = c.Boolean(nullable: false),
                        Description = c.String(),
                        Note = c.String(),
                        CreatedBy = c.String(),
                        IsActive = c.Boolean(nullable: false),
                        CreatedTimestamp = c.DateTime(),
                        ModifiedBy = c.String(),
                        ModifiedTimestamp = c.DateTime(nullable: false),
                        CompanyName = c.String(maxLength: 50),
                        CompanyCode = c.DateTime(),
                        Dept = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.ID);
            
            // With identity: true, the database generates the Guid key, so inserts don't need to
            // provide ScopeID.
            CreateTable(
                "RMV.SystemScopes",
                c => new
                    {
                        ScopeID = c.Guid(nullable: false, identity: true),
                        ScopeName = c.String(nullable: false, maxLength: 255),
                        CreatedTimestamp = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false, maxLength: 256),
                        ModifiedBy = c.String(nullable: false, maxLength: 256),
                        Version = c.String(nullable: false, maxLength: 512),
                        Description = c.String(nullable: false),
                        Source = c.String(),
                    })
                .PrimaryKey(t => t.ScopeID);
            
            // A composite key allows one row per mode and feature pair. For example, mode A can
            // have features X and Y, but a second A/X row fails.
            CreateTable(
                "RMS.AppModeConfig",
                c => new
                    {
                        AppModeID = c.String(nullable: false, maxLength: 128),
                        FeathurID = c.String(nullable: false, maxLength: 128),
                        Description = c.String(),
                    })
                .PrimaryKey(t => new { t.AppModeID, t.FeathurID });
            
        }
    }
}
