/*
 * Builds the initial database schema as an Entity Framework 6 code-based migration: `Up` creates
 * 30 tables with their keys, foreign keys and indexes, and `Down` removes all of them again. The
 * tables cover user accounts, roles, claims, logins, tokens and one-time passwords; employees,
 * branches, departments and organograms; menus and logs; development projects; and vehicles with
 * their requisitions, schedules, trips, documents and features. `Down` has to work in a set order.
 * It drops every foreign key first, then every index, then every table in the reverse of the order
 * `Up` creates them. Because of that order, no table is dropped while a constraint still points at
 * it.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class InitialAzureDB : DbMigration
    {
        /// <summary>
        /// Applied when the database is moved forward to this migration. Each `CreateTable` takes a
        /// lambda whose anonymous-type property names become the column names. The chained
        /// `PrimaryKey`, `ForeignKey` and `Index` calls add constraints and indexes to the table
        /// just declared. Unless a column says `nullable: false`, it allows NULL. `unicode: false`
        /// asks for a non-Unicode string column. A string without `maxLength` is left unbounded.
        /// </summary>
        public override void Up()
        {
            // Each log row has a non-null `UserId`, but only the nullable `UserId_Id` column
            // carries a foreign key and an index, and that key points at `dbo.Employee`, not
            // `dbo.ApplicationUser`. The database only checks `UserId_Id`, so a `UserId` value can
            // be any Guid. `LogDate` is required, while `Comments` has no length limit.
            CreateTable(
                "dbo.ApplicationLog",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ObjectId = c.Guid(nullable: false),
                        UserId = c.Guid(nullable: false),
                        ApplicationModuleName = c.String(maxLength: 1000, unicode: false),
                        ClientIpAddress = c.String(maxLength: 255, unicode: false),
                        ClientHostName = c.String(maxLength: 255, unicode: false),
                        ServerIpAddress = c.String(maxLength: 255, unicode: false),
                        ServerHostName = c.String(maxLength: 255, unicode: false),
                        OperationTypeId = c.Int(nullable: false),
                        Comments = c.String(),
                        LogDate = c.DateTime(nullable: false, precision: 0),
                        UserId_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Employee", t => t.UserId_Id)
                .Index(t => t.UserId_Id);
            
            // Names and phone use Unicode with a 50-character limit, while codes such as `Gender`
            // and `NationalId` are non-Unicode, 255 characters. `Signature` and `Image` are
            // unbounded binary columns. `BranchId`, `DepartmentId` and `OrganogramId` are required
            // ints with no constraint. Only the nullable `Branch_Id` is tied to `dbo.Branch`.
            // `EmployeeId_Id` points back into this same table, so one employee row can reference
            // another. No cascade is set on it, so deleting an employee that others point at is
            // refused while those rows still reference it.
            CreateTable(
                "dbo.Employee",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(maxLength: 50),
                        FathersName = c.String(maxLength: 50),
                        MothersName = c.String(maxLength: 50),
                        Gender = c.String(maxLength: 255, unicode: false),
                        NationalId = c.String(maxLength: 255, unicode: false),
                        DateOfBirth = c.DateTime(precision: 0),
                        MaritalStatus = c.String(maxLength: 255, unicode: false),
                        ResidentialAddress = c.String(maxLength: 4000),
                        MobileNo = c.String(maxLength: 50),
                        EmailAddress = c.String(maxLength: 256, unicode: false),
                        Nationality = c.String(maxLength: 256, unicode: false),
                        PresentJobStation = c.String(maxLength: 256, unicode: false),
                        DateOfJoining = c.DateTime(precision: 0),
                        Signature = c.Binary(),
                        Image = c.Binary(),
                        IsActive = c.Boolean(nullable: false),
                        BranchId = c.Int(nullable: false),
                        DepartmentId = c.Int(nullable: false),
                        OrganogramId = c.Int(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                        Branch_Id = c.Int(),
                        EmployeeId_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Branch", t => t.Branch_Id)
                .ForeignKey("dbo.Employee", t => t.EmployeeId_Id)
                .Index(t => t.Branch_Id)
                .Index(t => t.EmployeeId_Id);
            
            // With `identity: true`, the database generates the int key, so inserts leave `Id`
            // out. `PartyId` is a required Guid, but no foreign key ties it to `dbo.Party`.
            // Employees refer to a branch through `Employee.Branch_Id`.
            CreateTable(
                "dbo.Branch",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 256, unicode: false),
                        BranchCode = c.String(maxLength: 256, unicode: false),
                        PartyId = c.Guid(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id);
            
            // A party has only a Guid key, an unbounded non-Unicode `Name` and the audit columns.
            // No foreign key in this migration points at this table; `Branch.PartyId` and
            // `Department.PartyId` hold Guids that the database does not check against it.
            CreateTable(
                "dbo.Party",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(unicode: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id);
            
            // `OrganogramId` is a required int that the database does not check. The constrained
            // link is the nullable `Organogram_Id`, which is also indexed. Because that key has no
            // cascade, deleting an organogram still referenced through `Organogram_Id` is refused.
            CreateTable(
                "dbo.Department",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PartyId = c.Guid(nullable: false),
                        OrganogramId = c.Int(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                        Organogram_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Organogram", t => t.Organogram_Id)
                .Index(t => t.Organogram_Id);
            
            // `Code` and `Order` are required ints, and `Name` is Unicode, up to 256 characters.
            // The database generates the identity key here as well, which is what
            // `Department.Organogram_Id` refers to.
            CreateTable(
                "dbo.Organogram",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 256),
                        Code = c.Int(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        Comments = c.String(),
                        Order = c.Int(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id);
            
            // Menu entries form a tree through the self-referencing foreign key on
            // `ParentMenu_Id`. A top-level entry can leave that column NULL, and a child stores
            // its parent's `Id`. `ParentMenuId` is a separate required int with no constraint, so
            // it is not checked against existing rows. With no cascade, deleting a parent menu is
            // refused while any child still points at it through `ParentMenu_Id`.
            CreateTable(
                "dbo.ApplicationMenu",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ParentMenuId = c.Int(nullable: false),
                        ObjectId = c.Guid(nullable: false),
                        IsSubModuleGroup = c.Boolean(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        DisplayMenuName = c.String(maxLength: 256, unicode: false),
                        Link = c.String(maxLength: 256, unicode: false),
                        DisplayOrder = c.Int(nullable: false),
                        IconCss = c.String(maxLength: 255, unicode: false),
                        Remarks = c.String(maxLength: 1000, unicode: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                        ParentMenu_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationMenu", t => t.ParentMenu_Id)
                .Index(t => t.ParentMenu_Id);
            
            // Each claim row pairs a non-Unicode type and value, each up to 256 characters. The
            // required `RoleId` is not constrained. Only the nullable `Role_Id` is checked against
            // `dbo.ApplicationRole` and indexed.
            CreateTable(
                "dbo.ApplicationRoleClaim",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        RoleId = c.Guid(nullable: false),
                        ClaimType = c.String(maxLength: 256, unicode: false),
                        ClaimValue = c.String(maxLength: 256, unicode: false),
                        Role_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationRole", t => t.Role_Id)
                .Index(t => t.Role_Id);
            
            // Roles are keyed by Guid, so inserts must supply the key. `NormalizedName` is a
            // separate column from `Name`, with the same 256-character limit. `ConcurrencyStamp`
            // is an unbounded non-Unicode string. Claims and user-role rows point here through
            // their `Role_Id` columns.
            CreateTable(
                "dbo.ApplicationRole",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Description = c.String(maxLength: 256, unicode: false),
                        ConcurrencyStamp = c.String(unicode: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                        Name = c.String(maxLength: 256, unicode: false),
                        NormalizedName = c.String(maxLength: 256, unicode: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // `Discriminator` is a required column of up to 128 characters. Entity Framework 6
            // uses such a column to record which entity type in an inheritance hierarchy a row
            // holds. `AccessFailedCount` and `EmailAddressConfirmed` are required, while
            // `LockoutEnabled`, `PhoneNumberConfirmed` and `TwoFactorEnabled` are nullable, so
            // readers must handle NULL as well as true and false. `NormalizedUserName` and
            // `NormalizedEmailAddress` have no length limit, unlike `UserName` and `EmailAddress`,
            // which stop at 256 characters.
            CreateTable(
                "dbo.ApplicationUser",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        UserName = c.String(maxLength: 256, unicode: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                        AccessFailedCount = c.Int(nullable: false),
                        ConcurrencyStamp = c.String(unicode: false),
                        Discriminator = c.String(nullable: false, maxLength: 128),
                        EmailAddress = c.String(maxLength: 256, unicode: false),
                        EmailAddressConfirmed = c.Boolean(nullable: false),
                        LockoutEnabled = c.Boolean(),
                        LockoutEnd = c.DateTime(precision: 0),
                        NormalizedEmailAddress = c.String(unicode: false),
                        NormalizedUserName = c.String(unicode: false),
                        PasswordHash = c.String(maxLength: 256, unicode: false),
                        PhoneNumber = c.String(maxLength: 50),
                        PhoneNumberConfirmed = c.Boolean(),
                        SecurityStamp = c.String(unicode: false),
                        TwoFactorEnabled = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Same layout as the role claims, applied to users. The required `UserId` is
            // unchecked, and the nullable `User_Id` carries the foreign key to
            // `dbo.ApplicationUser` and its index.
            CreateTable(
                "dbo.ApplicationUserClaim",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UserId = c.Guid(nullable: false),
                        ClaimType = c.String(maxLength: 256, unicode: false),
                        ClaimValue = c.String(maxLength: 256, unicode: false),
                        User_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationUser", t => t.User_Id)
                .Index(t => t.User_Id);
            
            // External logins have no required user column at all. The only link to a user is the
            // nullable `User_Id`, so a login row can exist without any user. `Key`,
            // `LoginProvider` and `ProviderDisplayName` are each limited to 256 non-Unicode
            // characters.
            CreateTable(
                "dbo.ApplicationUserLogin",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Key = c.String(maxLength: 256, unicode: false),
                        LoginProvider = c.String(maxLength: 256, unicode: false),
                        ProviderDisplayName = c.String(maxLength: 256, unicode: false),
                        User_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationUser", t => t.User_Id)
                .Index(t => t.User_Id);
            
            // `UserId` is both the primary key and the foreign key to `dbo.ApplicationUser`. So
            // there is at most one row per user, and a second code for the same user has to update
            // that row, since inserting another would break the key. Every other column is
            // nullable, including `ExpiryOn` and `OtpFor`.
            CreateTable(
                "dbo.ApplicationUserOtpMapping",
                c => new
                    {
                        UserId = c.Guid(nullable: false),
                        EmailAddressOtp = c.String(unicode: false),
                        ExpiryOn = c.DateTime(precision: 0),
                        AuthenticationKey = c.String(unicode: false),
                        OtpFor = c.Int(),
                    })
                .PrimaryKey(t => t.UserId)
                .ForeignKey("dbo.ApplicationUser", t => t.UserId)
                .Index(t => t.UserId);
            
            // Links users to roles through its own identity key rather than a composite key.
            // Nothing here stops the same user and role pair from appearing twice. The constrained
            // columns are the nullable `User_Id` and `Role_Id`, each indexed. The required
            // `UserId` and `RoleId` are not checked.
            CreateTable(
                "dbo.ApplicationUserRole",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UserId = c.Guid(nullable: false),
                        RoleId = c.Guid(nullable: false),
                        User_Id = c.Guid(),
                        Role_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationUser", t => t.User_Id)
                .ForeignKey("dbo.ApplicationRole", t => t.Role_Id)
                .Index(t => t.User_Id)
                .Index(t => t.Role_Id);
            
            // Projects are keyed by Guid. `ConfirmedBy` is the one constrained column, pointing at
            // `dbo.ApplicationUser` without cascade, so a user who confirmed a project cannot be
            // deleted while that row remains. `SelmeriaId` here is a nullable int, and `AppUserId`
            // is an unchecked Guid.
            CreateTable(
                "dbo.DevelopmentProject",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Caption = c.String(maxLength: 50, unicode: false),
                        ShortDescription = c.String(maxLength: 500, unicode: false),
                        ProjectStatusId = c.String(maxLength: 50, unicode: false),
                        SelmeriaId = c.Int(),
                        IsOngoing = c.Boolean(),
                        HasViolation = c.Boolean(),
                        HasAudit = c.Boolean(),
                        LastAuditId = c.Int(),
                        IsConfirmed = c.Boolean(),
                        ConfirmedBy = c.Guid(),
                        IsTemplate = c.Boolean(),
                        ProjectCode = c.String(maxLength: 50, unicode: false),
                        Version = c.String(maxLength: 50, unicode: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                        AppUserId = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationUser", t => t.ConfirmedBy)
                .Index(t => t.ConfirmedBy);
            
            // The primary key `SelmeriaId` is also the foreign key to `dbo.DevelopmentProject.Id`.
            // So each project has at most one history row. The column holds a project's Guid `Id`,
            // not the project's own int `SelmeriaId`. Deleting a project deletes its history row
            // because of the cascade. No separate index is declared, since the primary key already
            // covers this column. `Version` is required, up to 300 characters.
            CreateTable(
                "dbo.DevelopmentProjectHistory",
                c => new
                    {
                        SelmeriaId = c.Guid(nullable: false),
                        Version = c.String(nullable: false, maxLength: 300, unicode: false),
                        IsOngoing = c.Boolean(),
                        HasViolation = c.Boolean(),
                        HasAudit = c.Boolean(),
                        LastAuditId = c.Int(),
                        IsConfirmed = c.Boolean(),
                        ConfirmedBy = c.Guid(),
                        IsTemplate = c.Boolean(),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                        AppUserId = c.Guid(),
                    })
                .PrimaryKey(t => t.SelmeriaId)
                .ForeignKey("dbo.DevelopmentProject", t => t.SelmeriaId, cascadeDelete: true);
            
            // `neName` is the one required string, at most 90 non-Unicode characters.
            // `PurchaseDate` uses the `date` store type, so it keeps no time of day.
            // `PurchaseCost` is a required int. `VehicleStatusId` is a nullable int with no
            // constraint. Running logs, receives and requisitions all cascade from this table.
            CreateTable(
                "dbo.Vehicle",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        neName = c.String(nullable: false, maxLength: 90, unicode: false),
                        Description = c.String(maxLength: 90, unicode: false),
                        VehicleType = c.String(maxLength: 50, unicode: false),
                        VehicleName = c.String(maxLength: 90, unicode: false),
                        Make = c.String(maxLength: 50, unicode: false),
                        Model = c.String(unicode: false),
                        Color = c.String(unicode: false),
                        PurchaseDate = c.DateTime(storeType: "date"),
                        PurchaseCost = c.Int(nullable: false),
                        VehReg = c.String(maxLength: 50, unicode: false),
                        VehicleClass = c.String(unicode: false),
                        VehicleStatusId = c.Int(),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id);
            
            // Each log row belongs to one vehicle and is deleted with it through the cascade.
            // `Date` is date-only and nullable, while `OpeningKm`, `ClosingKm` and `Fuel` are
            // required ints. Nothing in the schema compares the opening and closing readings.
            CreateTable(
                "dbo.VehicleRunningLog",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        VehicleId = c.Guid(nullable: false),
                        Date = c.DateTime(storeType: "date"),
                        OpeningKm = c.Int(nullable: false),
                        ClosingKm = c.Int(nullable: false),
                        Fuel = c.Int(nullable: false),
                        VehicleStatus = c.Int(),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Vehicle", t => t.VehicleId, cascadeDelete: true)
                .Index(t => t.VehicleId);
            
            // Received items belong to a vehicle and cascade away with it. `Quantity` is a
            // required int, while `Particular` and `Remarks` are unbounded strings.
            CreateTable(
                "dbo.VehicleReceive",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        VehicleId = c.Guid(nullable: false),
                        Quantity = c.Int(nullable: false),
                        Particular = c.String(unicode: false),
                        Remarks = c.String(unicode: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Vehicle", t => t.VehicleId, cascadeDelete: true)
                .Index(t => t.VehicleId);
            
            // A requisition has three foreign keys. `VehicleId` and `PurposeId` cascade, so
            // deleting a vehicle or a purpose deletes its requisitions. `ApprovedBy` points at a
            // user without cascade, which blocks deleting that user.
            // `PreOvertimeProposalProposedDate` is stored as a required int, not a date. The three
            // foreign-key columns each get an index.
            CreateTable(
                "dbo.VehicleRequisition",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        VehicleId = c.Guid(nullable: false),
                        PurposeId = c.Guid(nullable: false),
                        ApprovalStatus = c.Int(nullable: false),
                        ApprovedBy = c.Guid(),
                        ApprovedOn = c.DateTime(precision: 0),
                        PreOvertimeProposalProposedDate = c.Int(nullable: false),
                        PreOvertimeProposalReason = c.String(unicode: false),
                        IsTransport = c.Boolean(nullable: false),
                        TransportMode = c.String(unicode: false),
                        IsSingleVehicle = c.Boolean(nullable: false),
                        IsContinue = c.Boolean(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationUser", t => t.ApprovedBy)
                .ForeignKey("dbo.Vehicle", t => t.VehicleId, cascadeDelete: true)
                .ForeignKey("dbo.Purpose", t => t.PurposeId, cascadeDelete: true)
                .Index(t => t.VehicleId)
                .Index(t => t.PurposeId)
                .Index(t => t.ApprovedBy);
            
            // Purposes are keyed by Guid. Deleting one cascades to its history rows and to every
            // requisition that uses it. From there it reaches those requisitions' schedules, and
            // then their assignments and plane logs, all through the cascade settings declared in
            // this migration.
            CreateTable(
                "dbo.Purpose",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(unicode: false),
                        Description = c.String(unicode: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id);
            
            // The composite key (`Version`, `ParentId`) lets one purpose keep many history rows,
            // one per version number. For example, rows (1, P) and (2, P) can coexist, but a
            // second (1, P) breaks the key. `ParentId` is indexed separately because it is the
            // second column of the key. `Name` is required here, although it is optional on
            // `dbo.Purpose`.
            CreateTable(
                "dbo.PurposeHistory",
                c => new
                    {
                        Version = c.Int(nullable: false),
                        ParentId = c.Guid(nullable: false),
                        Name = c.String(nullable: false, unicode: false),
                        Description = c.String(unicode: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => new { t.Version, t.ParentId })
                .ForeignKey("dbo.Purpose", t => t.ParentId, cascadeDelete: true)
                .Index(t => t.ParentId);
            
            // A schedule belongs to one requisition and is deleted with it. It also has a direct
            // `VehicleId` link to `dbo.Vehicle` without cascade. Deleting vehicle A still removes
            // schedules whose requisition uses A. But if a schedule's `VehicleId` is A while its
            // requisition names vehicle B, deleting A is refused. `CheckedBy` is tied to a user,
            // while `RecommendedBy` and `RejectedBy` are unchecked Guids. Each stage keeps its own
            // user, time and designation columns.
            CreateTable(
                "dbo.VehicleSchedule",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        VehicleRequisitionId = c.Guid(nullable: false),
                        VehicleId = c.Guid(nullable: false),
                        RequestedFrom = c.DateTime(nullable: false, precision: 0),
                        RequestedTo = c.DateTime(nullable: false, precision: 0),
                        AdvancedNoticeStatus = c.Int(nullable: false),
                        CheckedBy = c.Guid(),
                        CheckedOn = c.DateTime(precision: 0),
                        CheckedByDesignation = c.String(unicode: false),
                        RecommendationByProcuringEntityStatus = c.Int(nullable: false),
                        RecommendedBy = c.Guid(),
                        RecommendedOn = c.DateTime(precision: 0),
                        RecommendedByDesignation = c.String(unicode: false),
                        RejectedBy = c.Guid(),
                        RejectedOn = c.DateTime(precision: 0),
                        RejectedByDesignation = c.String(unicode: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationUser", t => t.CheckedBy)
                .ForeignKey("dbo.Vehicle", t => t.VehicleId)
                .ForeignKey("dbo.VehicleRequisition", t => t.VehicleRequisitionId, cascadeDelete: true)
                .Index(t => t.VehicleRequisitionId)
                .Index(t => t.VehicleId)
                .Index(t => t.CheckedBy);
            
            // Assignment rows attach employees to a schedule, with `IsHead` marking one kind of
            // member. `MemberEmployeeId` is required but has no foreign key, so the database does
            // not check it against `dbo.Employee`. Rows cascade away when their schedule is
            // deleted.
            CreateTable(
                "dbo.VehicleScheduleAssignment",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        VehicleScheduleId = c.Guid(nullable: false),
                        MemberEmployeeId = c.Guid(nullable: false),
                        IsHead = c.Boolean(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.VehicleSchedule", t => t.VehicleScheduleId, cascadeDelete: true)
                .Index(t => t.VehicleScheduleId);
            
            // Plane log rows record visit details per schedule. `NoOfVisit` is a required int, and
            // the text fields are unbounded. They are deleted with their schedule through the
            // cascade on `VehicleScheduleId`.
            CreateTable(
                "dbo.VehicleSchedulePlaneLog",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        DateOf = c.DateTime(precision: 0),
                        NoOfVisit = c.Int(nullable: false),
                        TourObjective = c.String(unicode: false),
                        ChangeInProgramOrDecision = c.String(unicode: false),
                        AnyAdditionalWork = c.String(unicode: false),
                        Problem = c.String(unicode: false),
                        Remarks = c.String(unicode: false),
                        VehicleScheduleId = c.Guid(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedBy = c.Guid(nullable: false),
                        CreatedOn = c.DateTime(nullable: false, precision: 0),
                        ModifiedBy = c.Guid(),
                        ModifiedOn = c.DateTime(precision: 0),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.VehicleSchedule", t => t.VehicleScheduleId, cascadeDelete: true)
                .Index(t => t.VehicleScheduleId);
            
            // No foreign key is declared, so `VehicleId`, `DriverId` and `RouteId` are not checked
            // against other tables. The audit columns differ from most tables here. `CreatedBy`
            // and `ModifiedBy` are nullable Unicode strings of up to 50 characters, not Guids, and
            // the dates use no explicit precision. `Destination` is required, up to 1000 Unicode
            // characters. Mileage, passenger, fuel and priority values are all required ints.
            CreateTable(
                "dbo.Trip",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        VehicleId = c.Guid(nullable: false),
                        DriverId = c.Guid(),
                        RouteId = c.Int(),
                        Destination = c.String(nullable: false, maxLength: 1000),
                        IsRoundTrip = c.Boolean(nullable: false),
                        StartTime = c.DateTime(nullable: false),
                        EndTime = c.DateTime(nullable: false),
                        Status = c.Int(nullable: false),
                        StartLocation = c.String(maxLength: 255),
                        EndLocation = c.String(maxLength: 255),
                        ContactPerson = c.String(maxLength: 255),
                        ContactNumber = c.String(maxLength: 255),
                        Purpose = c.String(),
                        Remarks = c.String(),
                        ApprovalNote = c.String(),
                        CancelReason = c.String(),
                        IsApproved = c.Boolean(nullable: false),
                        StartMileage = c.Int(nullable: false),
                        EndMileage = c.Int(nullable: false),
                        Passengers = c.Int(nullable: false),
                        IsCancelled = c.Boolean(nullable: false),
                        FuelUsed = c.Int(nullable: false),
                        Notes = c.String(),
                        Priority = c.Int(nullable: false),
                        CreatedOn = c.DateTime(),
                        CreatedBy = c.String(maxLength: 50),
                        ModifiedOn = c.DateTime(),
                        ModifiedBy = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Id);
            
            // Trip assignments are keyed by Guid and declare no foreign keys. So `TripId`,
            // `EmployeeId` and `AssignedBy` are plain columns the database does not check. The
            // audit columns use the same string form as `dbo.Trip`.
            CreateTable(
                "dbo.TripAssignment",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        TripId = c.Guid(nullable: false),
                        IsDriver = c.Boolean(nullable: false),
                        BadgeNo = c.String(maxLength: 50),
                        EmployeeId = c.Guid(),
                        AssignedBy = c.Guid(),
                        IsActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(),
                        CreatedBy = c.String(maxLength: 50),
                        ModifiedOn = c.DateTime(),
                        ModifiedBy = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Id);
            
            // Documents are stored inside the row in the unbounded binary column `FileContent`,
            // with `FileName` required, up to 200 characters. `FileSize` is an int, so it holds
            // sizes up to 2,147,483,647. `VehicleId` is required but not constrained, so deleting
            // a vehicle does not remove its documents. `ReminderDays`, `PageCount` and `VersionNo`
            // are nullable.
            CreateTable(
                "dbo.VehicleDocument",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        VehicleId = c.Guid(nullable: false),
                        DocumentTypeId = c.Int(nullable: false),
                        SerialNo = c.Int(nullable: false),
                        IssueYear = c.Int(nullable: false),
                        ValidityMonths = c.Int(nullable: false),
                        ReminderDays = c.Int(),
                        FileName = c.String(nullable: false, maxLength: 200),
                        FileSize = c.Int(nullable: false),
                        FileContent = c.Binary(),
                        PageCount = c.Int(),
                        VersionNo = c.Int(),
                        IsVerified = c.Boolean(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(),
                        CreatedBy = c.String(maxLength: 50),
                        ModifiedOn = c.DateTime(),
                        ModifiedBy = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Id);
            
            // Features are name and value pairs, up to 256 Unicode characters each. They are
            // ordered by the required `DisplayOrder` and grouped by an optional `FeatureGroupId`.
            // As with documents, `VehicleId` has no constraint, so rows stay behind when their
            // vehicle is deleted.
            CreateTable(
                "dbo.VehicleFeature",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        VehicleId = c.Guid(nullable: false),
                        DisplayOrder = c.Int(nullable: false),
                        FeatureGroupId = c.Guid(),
                        Name = c.String(maxLength: 256),
                        Value = c.String(maxLength: 256),
                        IsActive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(),
                        CreatedBy = c.String(maxLength: 50),
                        ModifiedOn = c.DateTime(),
                        ModifiedBy = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Id);
            
            // Tokens follow the same pattern as user claims. The required `UserId` is unchecked,
            // and the nullable `User_Id` is the indexed foreign key to `dbo.ApplicationUser`.
            // `Name` and `Value` are limited to 256 non-Unicode characters.
            CreateTable(
                "dbo.ApplicationUserToken",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UserId = c.Guid(nullable: false),
                        Name = c.String(maxLength: 256, unicode: false),
                        Value = c.String(maxLength: 256, unicode: false),
                        User_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ApplicationUser", t => t.User_Id)
                .Index(t => t.User_Id);
            
        }
        
        /// <summary>
        /// Applied when the database is rolled back past this migration. It removes everything `Up`
        /// created in three passes. Any data in these tables is lost.
        /// </summary>
        public override void Down()
        {
            // All 25 foreign keys go first, including the self-references on `dbo.Employee` and
            // `dbo.ApplicationMenu`. A table that another table's constraint still refers to
            // cannot be dropped, so doing this first frees the later `DropTable` calls from any
            // ordering between parent and child.
            DropForeignKey("dbo.ApplicationUserToken", "User_Id", "dbo.ApplicationUser");
            DropForeignKey("dbo.VehicleSchedulePlaneLog", "VehicleScheduleId", "dbo.VehicleSchedule");
            DropForeignKey("dbo.VehicleScheduleAssignment", "VehicleScheduleId", "dbo.VehicleSchedule");
            DropForeignKey("dbo.VehicleSchedule", "VehicleRequisitionId", "dbo.VehicleRequisition");
            DropForeignKey("dbo.VehicleSchedule", "VehicleId", "dbo.Vehicle");
            DropForeignKey("dbo.VehicleSchedule", "CheckedBy", "dbo.ApplicationUser");
            DropForeignKey("dbo.VehicleRequisition", "PurposeId", "dbo.Purpose");
            DropForeignKey("dbo.PurposeHistory", "ParentId", "dbo.Purpose");
            DropForeignKey("dbo.VehicleRequisition", "VehicleId", "dbo.Vehicle");
            DropForeignKey("dbo.VehicleRequisition", "ApprovedBy", "dbo.ApplicationUser");
            DropForeignKey("dbo.VehicleReceive", "VehicleId", "dbo.Vehicle");
            DropForeignKey("dbo.VehicleRunningLog", "VehicleId", "dbo.Vehicle");
            DropForeignKey("dbo.DevelopmentProject", "ConfirmedBy", "dbo.ApplicationUser");
            // This foreign key is the only one without a matching `DropIndex`, because `Up`
            // declares no index for it; its column is the primary key of
            // `dbo.DevelopmentProjectHistory`.
            DropForeignKey("dbo.DevelopmentProjectHistory", "SelmeriaId", "dbo.DevelopmentProject");
            DropForeignKey("dbo.ApplicationUserRole", "Role_Id", "dbo.ApplicationRole");
            DropForeignKey("dbo.ApplicationUserRole", "User_Id", "dbo.ApplicationUser");
            DropForeignKey("dbo.ApplicationUserOtpMapping", "UserId", "dbo.ApplicationUser");
            DropForeignKey("dbo.ApplicationUserLogin", "User_Id", "dbo.ApplicationUser");
            DropForeignKey("dbo.ApplicationUserClaim", "User_Id", "dbo.ApplicationUser");
            DropForeignKey("dbo.ApplicationRoleClaim", "Role_Id", "dbo.ApplicationRole");
            DropForeignKey("dbo.Department", "Organogram_Id", "dbo.Organogram");
            DropForeignKey("dbo.ApplicationMenu", "ParentMenu_Id", "dbo.ApplicationMenu");
            DropForeignKey("dbo.ApplicationLog", "UserId_Id", "dbo.Employee");
            DropForeignKey("dbo.Employee", "EmployeeId_Id", "dbo.Employee");
            DropForeignKey("dbo.Employee", "Branch_Id", "dbo.Branch");
            // The 24 indexes declared in `Up` are removed next. Each one is named by its table and
            // the columns it covers, matching the `Index` calls one for one.
            DropIndex("dbo.ApplicationUserToken", new[] { "User_Id" });
            DropIndex("dbo.VehicleSchedulePlaneLog", new[] { "VehicleScheduleId" });
            DropIndex("dbo.VehicleScheduleAssignment", new[] { "VehicleScheduleId" });
            DropIndex("dbo.VehicleSchedule", new[] { "CheckedBy" });
            DropIndex("dbo.VehicleSchedule", new[] { "VehicleId" });
            DropIndex("dbo.VehicleSchedule", new[] { "VehicleRequisitionId" });
            DropIndex("dbo.PurposeHistory", new[] { "ParentId" });
            DropIndex("dbo.VehicleRequisition", new[] { "ApprovedBy" });
            DropIndex("dbo.VehicleRequisition", new[] { "PurposeId" });
            DropIndex("dbo.VehicleRequisition", new[] { "VehicleId" });
            DropIndex("dbo.VehicleReceive", new[] { "VehicleId" });
            DropIndex("dbo.VehicleRunningLog", new[] { "VehicleId" });
            DropIndex("dbo.DevelopmentProject", new[] { "ConfirmedBy" });
            DropIndex("dbo.ApplicationUserRole", new[] { "Role_Id" });
            DropIndex("dbo.ApplicationUserRole", new[] { "User_Id" });
            DropIndex("dbo.ApplicationUserOtpMapping", new[] { "UserId" });
            DropIndex("dbo.ApplicationUserLogin", new[] { "User_Id" });
            DropIndex("dbo.ApplicationUserClaim", new[] { "User_Id" });
            DropIndex("dbo.ApplicationRoleClaim", new[] { "Role_Id" });
            DropIndex("dbo.Department", new[] { "Organogram_Id" });
            DropIndex("dbo.ApplicationMenu", new[] { "ParentMenu_Id" });
            DropIndex("dbo.Employee", new[] { "EmployeeId_Id" });
            DropIndex("dbo.Employee", new[] { "Branch_Id" });
            DropIndex("dbo.ApplicationLog", new[] { "UserId_Id" });
            // With no constraints left, the 30 tables are dropped in the reverse of the order `Up`
            // creates them. Any new table added to `Up` needs its own foreign-key, index and table
            // drops here, or a rollback leaves it in place.
            DropTable("dbo.ApplicationUserToken");
            DropTable("dbo.VehicleFeature");
            DropTable("dbo.VehicleDocument");
            DropTable("dbo.TripAssignment");
            DropTable("dbo.Trip");
            DropTable("dbo.VehicleSchedulePlaneLog");
            DropTable("dbo.VehicleScheduleAssignment");
            DropTable("dbo.VehicleSchedule");
            DropTable("dbo.PurposeHistory");
            DropTable("dbo.Purpose");
            DropTable("dbo.VehicleRequisition");
            DropTable("dbo.VehicleReceive");
            DropTable("dbo.VehicleRunningLog");
            DropTable("dbo.Vehicle");
            DropTable("dbo.DevelopmentProjectHistory");
            DropTable("dbo.DevelopmentProject");
            DropTable("dbo.ApplicationUserRole");
            DropTable("dbo.ApplicationUserOtpMapping");
            DropTable("dbo.ApplicationUserLogin");
            DropTable("dbo.ApplicationUserClaim");
            DropTable("dbo.ApplicationUser");
            DropTable("dbo.ApplicationRole");
            // `dbo.ApplicationRole` goes before its claim table here. That works only because the
            // foreign key from `dbo.ApplicationRoleClaim` was already dropped above.
            DropTable("dbo.ApplicationRoleClaim");
            DropTable("dbo.ApplicationMenu");
            DropTable("dbo.Organogram");
            DropTable("dbo.Department");
            DropTable("dbo.Party");
            DropTable("dbo.Branch");
            DropTable("dbo.Employee");
            DropTable("dbo.ApplicationLog");
        }
    }
}
