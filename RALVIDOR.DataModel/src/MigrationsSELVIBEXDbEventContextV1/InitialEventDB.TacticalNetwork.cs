namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbEventContextV1
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class InitialEventDB : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.TacticalNetworkChanges",
                c => new
                    {
                        Guid = c.Guid(nullable: false),
                        OperatingFleet = c.Int(nullable: false),
                        PerformedBy = c.String(),
                        ParentGuid = c.Guid(),
                        ParentFleet = c.Int(),
                        TotalPings_Baseline = c.Int(nullable: false),
                        TotalPings_Current = c.Int(nullable: false),
                        MaxPings_Baseline = c.Int(nullable: false),
                        Jumps_Baseline = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MaxPings_Current = c.Int(nullable: false),
                        Jumps_Current = c.Int(nullable: false),
                        GatesCovered_Baseline = c.Decimal(nullable: false, precision: 18, scale: 2),
                        GatesCovered_Current = c.Decimal(nullable: false, precision: 18, scale: 2),
                        GatesCovered_Percentage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        GatesCovered_TrueBaseline = c.Decimal(nullable: false, precision: 18, scale: 2),
                        GatesCovered_External = c.Decimal(nullable: false, precision: 18, scale: 2),
                        GatesCovered_LeakedBaseline = c.Decimal(nullable: false, precision: 18, scale: 2),
                        GatesWithEntrance_Baseline = c.Int(nullable: false),
                        GatesWithEntrance_Current = c.Int(nullable: false),
                        TotalTrebuch_Baseline = c.Int(nullable: false),
                        TotalTrebuch_Current = c.Int(nullable: false),
                        MaxTrebuch_Baseline = c.Int(nullable: false),
                        AverageTrebuch_Baseline = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MaxTrebuch_Current = c.Int(nullable: false),
                        TotalProbes_Baseline = c.Int(nullable: false),
                        AverageTrebuch_Current = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AverageTrebuch_Percentage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AverageProbes_Baseline = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AverageProbes_Current = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AverageProbes_Percentage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        ProbesCoverage_Percentage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TotalProbes_Synced = c.Int(nullable: false),
                        TotalProbes_Unsynced_BaselineLog = c.Int(nullable: false),
                        TotalProbes_Unsynced_ReportingGap = c.Int(nullable: false),
                        TotalProbes_Unsynced_CollectionGap = c.Int(nullable: false),
                        TotalProbes_Unsynced_NoSyncTimestamp = c.Int(nullable: false),
                        SyncedProbes_Percentage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MaxProbesPerSystem_Baseline = c.Int(nullable: false),
                        MaxProbesPerSystem_Current = c.Int(nullable: false),
                        TotalTacticalCapabilities = c.Decimal(nullable: false, precision: 18, scale: 2),
                        OtherCapabilities = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TotalInterdictionRadius = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AverageInterdictionRadius = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MaxInterdictionRadius = c.Decimal(nullable: false, precision: 18, scale: 2),
                        InterdictionRadius_Percentage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TotalSystems_Baseline = c.Int(nullable: false),
                        TotalSystems_Current = c.Int(nullable: false),
                        Coverage_Baseline = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Coverage_Current = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Coverage_Percentage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Efficiency_Baseline = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Efficiency_Current = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Efficiency_Percentage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        OverallScore = c.Decimal(nullable: false, precision: 18, scale: 2),
                        WarningCount = c.Int(nullable: false),
                        ErrorCount = c.Int(nullable: false),
                        CollectionTime = c.DateTime(),
                        DataSource = c.String(maxLength: 50),
                        ChangeTime = c.DateTime(),
                        ChangedBy = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Guid);
            
            CreateTable(
                "dbo.EDDNEvents",
                c => new
                    {
                        EventGuid = c.Guid(nullable: false),
                        ParentGuid = c.Guid(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        Platform = c.String(maxLength: 24),
                        HighCrownsPerSecond_Fleet = c.Int(),
                        MediumCrownsPerSecond_Fleet = c.Int(),
                        IsBaseline = c.Boolean(nullable: false),
                        LowCrownsPerSecond_Fleet = c.Int(),
                        TotalCrownsPerSecond_Fleet = c.Int(),
                        CollectionTime = c.DateTime(),
                        DataSource = c.String(maxLength: 50),
                        ChangeTime = c.DateTime(),
                        ChangedBy = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.EventGuid);
            
        }
    }
}
