/*
 * Builds the first schema for the Azure database as eleven tables in the Framework schema, and can
 * remove them again. Up creates five entity tables (Author, Role, User, UserSession, SerialNumber)
 * plus a History table. All six share the same bookkeeping columns, keyed by a Guid Rid. Up then
 * creates five companion history tables, each pointing at one entity row and one History row. Down
 * undoes Up in reverse dependency order: foreign keys, then indexes, then tables. Up and Down must
 * stay mirror images, so any table, key or index added to one needs its counterpart in the other.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialAzureDB : DbMigration
    {
        /// <summary>
        /// Creates the tables that other rows reference before the history tables, so every foreign
        /// key declared below has an existing target when the generated SQL adds it.
        /// </summary>
        public override void Up()
        {
            // Author holds only the shared columns: a required Guid key Rid; required integers
            // Draft, Deleted, Timestamp, SourceHistory and TargetHistory; nullable Owner and
            // Editor Guids; and a nullable binary CreateDate. The tables below repeat this block
            // and add their own fields.
            CreateTable(
                "Framework.Author",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        Draft = c.Int(nullable: false),
                        Deleted = c.Int(nullable: false),
                        Owner = c.Guid(),
                        Editor = c.Guid(),
                        CreateDate = c.Binary(),
                        Timestamp = c.Int(nullable: false),
                        SourceHistory = c.Int(nullable: false),
                        TargetHistory = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Rid);
            
            // Role adds a required Name of up to 255 characters, so the database rejects an insert
            // with a null Name.
            CreateTable(
                "Framework.Role",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        Draft = c.Int(nullable: false),
                        Deleted = c.Int(nullable: false),
                        Owner = c.Guid(),
                        Editor = c.Guid(),
                        CreateDate = c.Binary(),
                        Timestamp = c.Int(nullable: false),
                        SourceHistory = c.Int(nullable: false),
                        TargetHistory = c.Int(nullable: false),
                        Name = c.String(nullable: false, maxLength: 255),
                    })
                .PrimaryKey(t => t.Rid);
            
            // User requires Email and leaves every other string column nullable. Its string
            // columns match those of UserHistory name for name and length for length.
            CreateTable(
                "Framework.User",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        Draft = c.Int(nullable: false),
                        Deleted = c.Int(nullable: false),
                        Owner = c.Guid(),
                        Editor = c.Guid(),
                        CreateDate = c.Binary(),
                        Timestamp = c.Int(nullable: false),
                        SourceHistory = c.Int(nullable: false),
                        TargetHistory = c.Int(nullable: false),
                        Email = c.String(nullable: false, maxLength: 255),
                        PasswordHash = c.String(maxLength: 255),
                        PasswordSalt = c.String(maxLength: 255),
                        Role = c.String(maxLength: 255),
                        Name = c.String(maxLength: 255),
                        Phone = c.String(maxLength: 9),
                        Mobile = c.String(maxLength: 25),
                        Title = c.String(maxLength: 255),
                        Language = c.String(maxLength: 255),
                        NameFormat = c.String(maxLength: 255),
                        AccessProfile = c.String(maxLength: 255),
                        AccessRoles = c.String(maxLength: 255),
                        IsVerified = c.Int(nullable: false),
                        VerifySalt = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Rid);
            
            // UserSession requires both AccessToken and RefreshToken, each up to 255 characters,
            // plus an integer Expiry; Causer is optional.
            CreateTable(
                "Framework.UserSession",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        Draft = c.Int(nullable: false),
                        Deleted = c.Int(nullable: false),
                        Owner = c.Guid(),
                        Editor = c.Guid(),
                        CreateDate = c.Binary(),
                        Timestamp = c.Int(nullable: false),
                        SourceHistory = c.Int(nullable: false),
                        TargetHistory = c.Int(nullable: false),
                        AccessToken = c.String(nullable: false, maxLength: 255),
                        RefreshToken = c.String(nullable: false, maxLength: 255),
                        Expiry = c.Int(nullable: false),
                        Causer = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Rid);
            
            // SerialNumber pairs a required Code of at most 50 characters with an integer Serial.
            // No unique index is declared on Code, so the schema itself accepts two rows with the
            // same code.
            CreateTable(
                "Framework.SerialNumber",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        Draft = c.Int(nullable: false),
                        Deleted = c.Int(nullable: false),
                        Owner = c.Guid(),
                        Editor = c.Guid(),
                        CreateDate = c.Binary(),
                        Timestamp = c.Int(nullable: false),
                        SourceHistory = c.Int(nullable: false),
                        TargetHistory = c.Int(nullable: false),
                        Code = c.String(nullable: false, maxLength: 50),
                        Serial = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Rid);
            
            // History carries only the shared columns and is the target of every BaseRid foreign
            // key below, so one History row can be referenced from all five history tables at
            // once.
            CreateTable(
                "Framework.History",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        Draft = c.Int(nullable: false),
                        Deleted = c.Int(nullable: false),
                        Owner = c.Guid(),
                        Editor = c.Guid(),
                        CreateDate = c.Binary(),
                        Timestamp = c.Int(nullable: false),
                        SourceHistory = c.Int(nullable: false),
                        TargetHistory = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Rid);
            
            // Each history table uses Rid both as its primary key and as a foreign key to its
            // entity table, which allows at most one history row per entity row. BaseRid is a
            // foreign key to History. For example, an AuthorHistory row with Rid A and BaseRid H
            // is accepted only if Author A and History H already exist. Both columns also get a
            // plain index.
            CreateTable(
                "Framework.AuthorHistory",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        BaseRid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Rid)
                .ForeignKey("Framework.History", t => t.BaseRid)
                .ForeignKey("Framework.Author", t => t.Rid)
                .Index(t => t.Rid)
                .Index(t => t.BaseRid);
            
            // RoleHistory repeats Role's Name column with the same length and required flag, so
            // any Role name that fits also fits here.
            CreateTable(
                "Framework.RoleHistory",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        BaseRid = c.Guid(nullable: false),
                        Name = c.String(nullable: false, maxLength: 255),
                    })
                .PrimaryKey(t => t.Rid)
                .ForeignKey("Framework.History", t => t.BaseRid)
                .ForeignKey("Framework.Role", t => t.Rid)
                .Index(t => t.Rid)
                .Index(t => t.BaseRid);
            
            // UserHistory copies User's own string columns with the same lengths and nullability;
            // Email is the only required string.
            CreateTable(
                "Framework.UserHistory",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        BaseRid = c.Guid(nullable: false),
                        Email = c.String(nullable: false, maxLength: 255),
                        PasswordHash = c.String(maxLength: 255),
                        PasswordSalt = c.String(maxLength: 255),
                        Role = c.String(maxLength: 255),
                        Name = c.String(maxLength: 255),
                        Phone = c.String(maxLength: 9),
                        Mobile = c.String(maxLength: 25),
                        Title = c.String(maxLength: 255),
                        Language = c.String(maxLength: 255),
                        NameFormat = c.String(maxLength: 255),
                        AccessProfile = c.String(maxLength: 255),
                        AccessRoles = c.String(maxLength: 255),
                        IsVerified = c.Boolean(nullable: false),
                        VerifySalt = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Rid)
                .ForeignKey("Framework.History", t => t.BaseRid)
                .ForeignKey("Framework.User", t => t.Rid)
                .Index(t => t.Rid)
                .Index(t => t.BaseRid);
            
            // UserSessionHistory mirrors UserSession's token, Expiry and Causer columns with the
            // same requirements.
            CreateTable(
                "Framework.UserSessionHistory",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        BaseRid = c.Guid(nullable: false),
                        AccessToken = c.String(nullable: false, maxLength: 255),
                        RefreshToken = c.String(nullable: false, maxLength: 255),
                        Expiry = c.Int(nullable: false),
                        Causer = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Rid)
                .ForeignKey("Framework.History", t => t.BaseRid)
                .ForeignKey("Framework.UserSession", t => t.Rid)
                .Index(t => t.Rid)
                .Index(t => t.BaseRid);
            
            // SerialNumberHistory mirrors SerialNumber's Code and Serial. It is the last table
            // created, and no other table references it.
            CreateTable(
                "Framework.SerialNumberHistory",
                c => new
                    {
                        Rid = c.Guid(nullable: false),
                        BaseRid = c.Guid(nullable: false),
                        Code = c.String(nullable: false, maxLength: 50),
                        Serial = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Rid)
                .ForeignKey("Framework.History", t => t.BaseRid)
                .ForeignKey("Framework.SerialNumber", t => t.Rid)
                .Index(t => t.Rid)
                .Index(t => t.BaseRid);
            
        }
        
        /// <summary>
        /// Removes everything Up created, working from the dependent tables back to the tables they
        /// reference.
        /// </summary>
        public override void Down()
        {
            // Foreign keys go first. Each call names the dependent table, its column and the
            // principal table, and together these must match a key declared in Up so the drop
            // finds the constraint that was created.
            DropForeignKey("Framework.SerialNumberHistory", "Rid", "Framework.SerialNumber");
            DropForeignKey("Framework.SerialNumberHistory", "BaseRid", "Framework.History");
            DropForeignKey("Framework.UserSessionHistory", "Rid", "Framework.UserSession");
            DropForeignKey("Framework.UserSessionHistory", "BaseRid", "Framework.History");
            DropForeignKey("Framework.UserHistory", "Rid", "Framework.User");
            DropForeignKey("Framework.UserHistory", "BaseRid", "Framework.History");
            DropForeignKey("Framework.RoleHistory", "Rid", "Framework.Role");
            DropForeignKey("Framework.RoleHistory", "BaseRid", "Framework.History");
            DropForeignKey("Framework.AuthorHistory", "Rid", "Framework.Author");
            DropForeignKey("Framework.AuthorHistory", "BaseRid", "Framework.History");
            // Indexes are dropped next, once no constraint relies on them; each column array names
            // the same column the index was built on in Up.
            DropIndex("Framework.SerialNumberHistory", new[] { "BaseRid" });
            DropIndex("Framework.SerialNumberHistory", new[] { "Rid" });
            DropIndex("Framework.UserSessionHistory", new[] { "BaseRid" });
            DropIndex("Framework.UserSessionHistory", new[] { "Rid" });
            DropIndex("Framework.UserHistory", new[] { "BaseRid" });
            DropIndex("Framework.UserHistory", new[] { "Rid" });
            DropIndex("Framework.RoleHistory", new[] { "BaseRid" });
            DropIndex("Framework.RoleHistory", new[] { "Rid" });
            DropIndex("Framework.AuthorHistory", new[] { "BaseRid" });
            DropIndex("Framework.AuthorHistory", new[] { "Rid" });
            // History tables are dropped before the tables they pointed to. With the keys already
            // gone, the database no longer needs this order, but it keeps Down the exact reverse
            // of Up.
            DropTable("Framework.SerialNumberHistory");
            DropTable("Framework.UserSessionHistory");
            DropTable("Framework.UserHistory");
            DropTable("Framework.RoleHistory");
            DropTable("Framework.AuthorHistory");
            // History and the entity tables go last, when nothing references them any more.
            DropTable("Framework.History");
            DropTable("Framework.SerialNumber");
            DropTable("Framework.UserSession");
            DropTable("Framework.User");
            DropTable("Framework.Role");
            DropTable("Framework.Author");
        }
    }
}
