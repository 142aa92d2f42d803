/*
 * Entity Framework code-based migration that creates the Events, RecordingEntitys and
 * StorageIdentityEntitys tables in the RALVIDOR schema and removes them again. Up creates Events
 * before RecordingEntitys because each RecordingEntitys row points at an event through EventId.
 * Events itself references RALVIDOR.EventTypes, which Up does not create and Down does not drop,
 * so that table must already exist when Up runs.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbEventContextV1
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class InitialEventDB : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            // All four columns are non-nullable, so every event row must carry a type, a timestamp
            // and a hash.
            CreateTable(
                "RALVIDOR.Events",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        EventTypeId = c.Guid(nullable: false),
                        EventDT = c.DateTime(nullable: false),
                        Hash = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("RALVIDOR.EventTypes", t => t.EventTypeId)
                .Index(t => t.EventTypeId);
            
            CreateTable(
                "RALVIDOR.RecordingEntitys",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        EventId = c.Guid(nullable: false),
                        RecordingId = c.Guid(nullable: false),
                        SegmentData = c.Int(nullable: false),
                        SegmentOffset = c.Int(nullable: false),
                        SegmentLength = c.Int(nullable: false),
                        DataIsCommitted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("RALVIDOR.Events", t => t.EventId)
                .Index(t => t.EventId);
            
            // This table stands alone, with no foreign key or index tying it to the other two
            // tables.
            CreateTable(
                "RALVIDOR.StorageIdentityEntitys",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        AssetId = c.Guid(nullable: false),
                        RecordingSizeMaxSecs = c.Int(nullable: false),
                        UsageCounter = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped first because a table cannot be dropped while a constraint
            // still refers to it.
            DropForeignKey("RALVIDOR.RecordingEntitys", "EventId", "RALVIDOR.Events");
            DropForeignKey("RALVIDOR.Events", "EventTypeId", "RALVIDOR.EventTypes");
            DropIndex("RALVIDOR.RecordingEntitys", new[] { "EventId" });
            DropIndex("RALVIDOR.Events", new[] { "EventTypeId" });
            DropTable("RALVIDOR.StorageIdentityEntitys");
            // RecordingEntitys is dropped before Events, the reverse of the creation order in Up.
            DropTable("RALVIDOR.RecordingEntitys");
            DropTable("RALVIDOR.Events");
        }
    }
}
