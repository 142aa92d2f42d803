/*
 * Defines the schema steps of the InitialAzureDB Entity Framework code-based migration. Up creates
 * five tables in the HK schema: bill-of-materials headers and details, cycle-time transactions,
 * users and user login records. Down drops those tables again. Each table gets one integer
 * identity primary key, and no foreign keys or indexes are declared, so the tables have no links
 * to each other in the database. The migration runner calls Up when applying this migration and
 * Down when rolling back past it, so the two methods must stay mirror images.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialAzureDB : DbMigration
    {
        /// <summary>
        /// Each CreateTable takes an anonymous type of column builders. A maxLength becomes the
        /// column's length limit, and any column not marked nullable: false is created nullable.
        /// The chained PrimaryKey call names the key column.
        /// </summary>
        public override void Up()
        {
            // Header rows keyed by the gid identity. JobID allows 80 characters and Batch 20.
            // QtyRequired, Price and TotalPrice are separate nullable doubles, and nothing in the
            // schema derives TotalPrice from the other two.
            CreateTable(
                "HK.BOM",
                c => new
                    {
                        gid = c.Int(nullable: false, identity: true),
                        BomID = c.String(maxLength: 50),
                        cycleid = c.Int(),
                        JobID = c.String(maxLength: 80),
                        PCode = c.String(maxLength: 50),
                        PName = c.String(maxLength: 50),
                        PVer = c.String(maxLength: 50),
                        Batch = c.String(maxLength: 20),
                        Batch_Desc = c.String(maxLength: 50),
                        Unit = c.String(maxLength: 15),
                        QtyRequired = c.Double(),
                        Price = c.Double(),
                        TotalPrice = c.Double(),
                        SupplierCode = c.String(maxLength: 15),
                        SupplierName = c.String(maxLength: 100),
                        isLatestVer = c.Boolean(),
                        isDeleted = c.Boolean(),
                        createDate = c.DateTime(),
                        createUser = c.String(maxLength: 50),
                        updateDate = c.DateTime(),
                        updateUser = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.gid);
            
            // Detail rows carry cycleid and JobID columns like HK.BOM, but no foreign key ties
            // them to a header row, so any matching is left to queries. Batch here allows 50
            // characters against 20 in HK.BOM, so values copied from here into HK.BOM can exceed
            // its limit.
            CreateTable(
                "HK.BOMDtl",
                c => new
                    {
                        gid = c.Int(nullable: false, identity: true),
                        cycleid = c.Int(),
                        JobID = c.String(maxLength: 80),
                        IsFeedBack = c.Boolean(),
                        StdPCode = c.String(maxLength: 50),
                        StdPName = c.String(maxLength: 50),
                        StdPDesc = c.String(maxLength: 100),
                        StdPVer = c.String(maxLength: 50),
                        Plan_Qty = c.Double(),
                        Actual_Qty = c.Double(),
                        WH_Code = c.String(maxLength: 15),
                        Bin_Code = c.String(maxLength: 15),
                        Batch = c.String(maxLength: 50),
                        ExpiryType = c.String(maxLength: 50),
                        createDate = c.DateTime(),
                        createUser = c.String(maxLength: 50),
                        updateDate = c.DateTime(),
                        updateUser = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.gid);
            
            // Apart from gid, cycletimeid is the only required column, and it is not an identity,
            // so every insert must supply it. JobID is limited to 50 characters here against 80 in
            // both BOM tables. The quantity columns are integers except TO_Qty_Output, which is a
            // double.
            CreateTable(
                "HK.CycleTimeTrans",
                c => new
                    {
                        gid = c.Int(nullable: false, identity: true),
                        JobID = c.String(maxLength: 50),
                        MachineID = c.String(maxLength: 30),
                        ProdID = c.String(maxLength: 30),
                        MachineType = c.String(maxLength: 2),
                        BatchID = c.String(maxLength: 30),
                        WorkDate = c.DateTime(),
                        WorkTime_Start = c.DateTime(),
                        WorkTime_End = c.DateTime(),
                        SpeedID = c.String(maxLength: 30),
                        Qty_Required = c.Int(),
                        Qty_Output = c.Int(),
                        Qty_WIP = c.Int(),
                        Qty_Rework = c.Int(),
                        Qty_Reject = c.Int(),
                        TO_Qty_Output = c.Double(),
                        UserID = c.String(maxLength: 30),
                        LastUpdateUser = c.String(maxLength: 30),
                        LastUpdateDate = c.DateTime(),
                        StatusID = c.Int(),
                        isFeedback = c.Boolean(),
                        isLatestRev = c.Boolean(),
                        isReject = c.Boolean(),
                        isDeleted = c.Boolean(),
                        createUser = c.String(maxLength: 50),
                        createDate = c.DateTime(),
                        updateUser = c.String(maxLength: 50),
                        updateDate = c.DateTime(),
                        cycletimeid = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.gid);
            
            // The key is ID, which is separate from UserId and ApplicationId. Those two are
            // required but not generated, so inserts must set them. String columns with no
            // maxLength are created without a length limit, which is nvarchar(max) on SQL Server.
            // IsDeleted is a required boolean.
            CreateTable(
                "HK.User",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        StaffID = c.String(maxLength: 50),
                        Display_Name = c.String(),
                        Password = c.String(),
                        InCharge = c.String(),
                        IsDarkTheme = c.String(),
                        UserId = c.Int(nullable: false),
                        ApplicationId = c.Guid(nullable: false),
                        UserName = c.String(),
                        FirstName = c.String(),
                        LastName = c.String(),
                        Email = c.String(),
                        CreatedBy = c.String(),
                        CreatedDate = c.DateTime(),
                        UpdatedBy = c.String(),
                        UpdatedDate = c.DateTime(),
                        IsDeleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // UserID is a required integer with no declared foreign key to HK.User. All the time
            // columns are nullable, so a row can be stored at login before LogoutTime is known.
            CreateTable(
                "HK.UserLog",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        UserID = c.Int(nullable: false),
                        LoginTime = c.DateTime(),
                        LogoutTime = c.DateTime(),
                        IsAbnormalEnd = c.Boolean(),
                        AbnormalStartTime = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        /// <summary>
        /// Undoes Up by dropping each table it created.
        /// </summary>
        public override void Down()
        {
            // Drops happen in reverse creation order. If foreign keys are ever added in Up, each
            // dependent table must still be dropped before the table it references.
            DropTable("HK.UserLog");
            DropTable("HK.User");
            DropTable("HK.CycleTimeTrans");
            DropTable("HK.BOMDtl");
            DropTable("HK.BOM");
        }
    }
}
