namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class InitialAzureDB : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201807161041108_InitialAzureDB"; }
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
            CreateTable(
                "dbo.App",
                c => new
                    {
                        appId = c.Guid(nullable: false),
                        appIdSeq = c.Int(nullable: false, identity: true),
                        appName = c.String(maxLength: 50),
                        publicAppKey = c.Binary(),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.appId);
            
            CreateTable(
                "dbo.BillingShow",
                c => new
                    {
                        billingShowId = c.Guid(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                        year = c.Int(nullable: false),
                        month = c.Int(nullable: false),
                        yearMonth = c.Int(nullable: false),
                        billingBalance = c.Int(nullable: false),
                        billingExecution = c.Int(nullable: false),
                        allEntTotalCount = c.Int(nullable: false),
                        paidPackageLastMonthCount = c.Int(nullable: false),
                        paidPackageThisMonthCount = c.Int(nullable: false),
                        paidPackageDiffCount = c.Int(nullable: false),
                        paidPackageUpdatedStampThisMonth = c.DateTime(nullable: false),
                        paidPackageCancelThisMonthCount = c.Int(nullable: false),
                        paidPackageCancelUpdatedStampThisMonth = c.DateTime(nullable: false),
                        paidPackageCancelUpdatedStampLastMonth = c.DateTime(nullable: false),
                        tenantPayment = c.Int(nullable: false),
                        tenantPaymentDetail = c.String(),
                        tenantUpdatedStampThisMonth = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.billingShowId);
            
            CreateTable(
                "dbo.Customer",
                c => new
                    {
                        customerId = c.Guid(nullable: false),
                        customerCode = c.Int(nullable: false, identity: true),
                        tenantId = c.Guid(nullable: false),
                        accountCode = c.Int(nullable: false),
                        customerName = c.String(maxLength: 100, fixedLength: true),
                        customerDesc = c.String(maxLength: 400, fixedLength: true),
                        customerAddress = c.String(maxLength: 800, fixedLength: true),
                        customerIndustry = c.String(maxLength: 100, fixedLength: true),
                        customerWebsites = c.String(maxLength: 400, fixedLength: true),
                        customerPhone = c.String(maxLength: 400, fixedLength: true),
                        customerFax = c.String(maxLength: 400, fixedLength: true),
                        customerPostcode = c.String(maxLength: 100, fixedLength: true),
                        customerSource = c.String(maxLength: 100, fixedLength: true),
                        customerCity = c.String(maxLength: 100, fixedLength: true),
                        customerState = c.String(maxLength: 100, fixedLength: true),
                        customerCountry = c.String(maxLength: 400, fixedLength: true),
                        customerJdePin = c.String(maxLength: 100, fixedLength: true),
                        customerNetsuitId = c.String(maxLength: 100, fixedLength: true),
                        masterCustomer = c.Boolean(),
                        clientCustomerCode = c.String(maxLength: 400, fixedLength: true),
                        clientAccountCode = c.String(maxLength: 400, fixedLength: true),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.customerId);
            
            CreateTable(
                "dbo.EventRecommendation",
                c => new
                    {
                        eventId = c.Guid(nullable: false),
                        eventTypeId = c.Int(nullable: false),
                        venueId = c.Guid(nullable: false),
                        eventStartTime = c.DateTime(nullable: false),
                        eventEndTime = c.DateTime(nullable: false),
                        eventTitle = c.String(nullable: false, maxLength: 50),
                        eventDescription = c.String(nullable: false, maxLength: 50),
                        confId = c.String(),
                        seriesGroupID = c.String(nullable: false, maxLength: 50),
                        instanceNumber = c.Int(nullable: false),
                        eventTimezone = c.String(),
                        externalReference = c.String(),
                        eventFeeType = c.Int(nullable: false),
                        eventFeeValue = c.Int(),
                        securityLevelId = c.Int(nullable: false),
                        eventStaffIds = c.String(),
                        averagingValue = c.String(),
                        pushToMarketing = c.Boolean(),
                        hideFromMarketing = c.Boolean(),
                        tenantId = c.Guid(nullable: false),
                        customerId = c.Guid(nullable: false),
                        orderId = c.Guid(nullable: false),
                        clientCustomerCode = c.String(maxLength: 50),
                        clientOrderNum = c.String(maxLength: 50),
                        reccuring = c.Boolean(nullable: false),
                        numberOfEvents = c.Int(nullable: false),
                        intervalEvery = c.Int(nullable: false),
                        dailyRecurring = c.Int(nullable: false),
                        weeklyByDay = c.Int(nullable: false),
                        monthlyByDayNumber = c.Int(nullable: false),
                        monthlyByDate = c.Int(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                        roomCapacity = c.Int(nullable: false),
                        roomID = c.String(maxLength: 50),
                        roomName = c.String(maxLength: 50),
                        operationsRep = c.String(maxLength: 50),
                        confermaConfCode = c.String(maxLength: 50),
                        confermaConfName = c.String(maxLength: 50),
                        staffNumber = c.Int(nullable: false),
                        childrenNumber = c.Int(nullable: false),
                        virtualingPlatform = c.String(),
                        operationsRepId = c.Guid(),
                        contentNotes = c.String(),
                        venueEventId = c.Guid(),
                    })
                .PrimaryKey(t => t.eventId);
            
            CreateTable(
                "dbo.FeatureManager",
                c => new
                    {
                        featureManagerId = c.Guid(nullable: false),
                        applicationId = c.Guid(nullable: false),
                        featureId = c.Int(nullable: false),
                        enable = c.Boolean(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.featureManagerId);
            
            CreateTable(
                "dbo.PricingListActive",
                c => new
                    {
                        pricingId = c.Guid(nullable: false),
                        pricingModelId = c.Int(nullable: false),
                        pricingName = c.String(maxLength: 50),
                        staffNum = c.Int(nullable: false),
                        childrenNum = c.Int(nullable: false),
                        currCode = c.String(maxLength: 50),
                        min = c.Int(nullable: false),
                        max = c.Int(nullable: false),
                        venueId = c.Guid(nullable: false),
                        otherAmt = c.Int(nullable: false),
                        dollarAmt = c.Int(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.pricingId);
            
            CreateTable(
                "dbo.EventLog",
                c => new
                    {
                        eventLogId = c.Guid(nullable: false),
                        eventId = c.Guid(nullable: false),
                        eventLogTypeId = c.Guid(nullable: false),
                        log = c.String(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.eventLogId);
            
            CreateTable(
                "dbo.EventReport",
                c => new
                    {
                        eventReportId = c.Guid(nullable: false),
                        eventId = c.Guid(nullable: false),
                        staffInformEarlyLeave = c.Boolean(nullable: false),
                        staffInformEarlyLeaveTime = c.DateTime(nullable: false),
                        staffInformEarlyLeaveReason = c.String(),
                        totalRevenue = c.Int(nullable: false),
                        exchangeRate = c.Int(nullable: false),
                        kpi_3_CustomerNotice = c.Boolean(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                        totalRevenueCurr = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.eventReportId);
            
            CreateTable(
                "dbo.EventReportAnswer",
                c => new
                    {
                        eventReportAnswerId = c.Guid(nullable: false),
                        eventReportId = c.Guid(nullable: false),
                        questionId = c.Guid(nullable: false),
                        answerId = c.Guid(),
                        softVal = c.String(maxLength: 50),
                        subjValue = c.String(),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.eventReportAnswerId);
            
            CreateTable(
                "dbo.EventReportCategory",
                c => new
                    {
                        eventReportCategoryId = c.Guid(nullable: false),
                        eventReportCategoryCode = c.String(nullable: false, maxLength: 50),
                        eventReportCategoryName = c.String(nullable: false, maxLength: 50),
                        eventReportDesc = c.String(nullable: false, maxLength: 50),
                        tenantId = c.Guid(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.eventReportCategoryId);
            
            CreateTable(
                "dbo.EventReportQuestion",
                c => new
                    {
                        eventReportQuestionId = c.Guid(nullable: false),
                        name = c.String(nullable: false, maxLength: 50),
                        sort = c.Int(nullable: false),
                        eventReportId = c.Guid(nullable: false),
                        pdfCheckboxTitle = c.String(nullable: false, maxLength: 50),
                        pdfDescriptiveTitle = c.String(nullable: false, maxLength: 50),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.eventReportQuestionId);
            
            CreateTable(
                "dbo.EventReportQuestionAnswer",
                c => new
                    {
                        eventReportQuestionAnswerId = c.Guid(nullable: false),
                        questionId = c.Guid(nullable: false),
                        answerDesc = c.String(nullable: false, maxLength: 50),
                        note = c.String(maxLength: 50),
                        image = c.Binary(),
                        subject = c.Boolean(nullable: false),
                        sort = c.Int(nullable: false),
                        pdfCheckboxTitle2 = c.String(nullable: false, maxLength: 50),
                        pdfCheckboxTitle3 = c.String(nullable: false, maxLength: 50),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.eventReportQuestionAnswerId);
            
            CreateTable(
                "dbo.QuoteRecord",
                c => new
                    {
                        quoteRecordId = c.Guid(nullable: false),
                        venueId = c.Guid(),
                        orderId = c.Guid(),
                        creatingUserId = c.Guid(),
                        firstQuote = c.Boolean(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.quoteRecordId);
            
            CreateTable(
                "dbo.Subcustomer",
                c => new
                    {
                        subcustomerId = c.Guid(nullable: false),
                        customerId = c.Guid(nullable: false),
                        subcustomerCode = c.Guid(nullable: false),
                        accountCode = c.Guid(nullable: false),
                        clientCustomerCode = c.Guid(nullable: false),
                        clientAccountCode = c.Guid(nullable: false),
                        subcustomerName = c.String(nullable: false, maxLength: 100, fixedLength: true),
                        subcustomerDesc = c.String(maxLength: 400, fixedLength: true),
                        channelOptimization = c.Boolean(),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.subcustomerId);
            
            CreateTable(
                "dbo.Tenant",
                c => new
                    {
                        tenantId = c.Guid(nullable: false),
                        contact = c.Guid(),
                        tenantCode = c.Int(nullable: false),
                        displayName = c.String(maxLength: 100, fixedLength: true),
                        logoName = c.String(maxLength: 100, fixedLength: true),
                        domainPrefix = c.String(maxLength: 100, fixedLength: true),
                        timeZone = c.String(maxLength: 100, fixedLength: true),
                        primaryContact = c.String(maxLength: 100, fixedLength: true),
                        primaryEmail = c.String(maxLength: 100, fixedLength: true),
                        primaryPhone = c.String(maxLength: 100, fixedLength: true),
                        primaryMobile = c.String(maxLength: 100, fixedLength: true),
                        wechat = c.String(maxLength: 100, fixedLength: true),
                        domain = c.String(maxLength: 100, fixedLength: true),
                        city = c.String(maxLength: 100, fixedLength: true),
                        state = c.String(maxLength: 100, fixedLength: true),
                        country = c.String(maxLength: 100, fixedLength: true),
                        postcode = c.String(maxLength: 400, fixedLength: true),
                        address = c.String(maxLength: 400, fixedLength: true),
                        allowSendingMsg = c.Boolean(nullable: false),
                        tenantStatus = c.Int(nullable: false),
                        tenantType = c.Int(nullable: false),
                        rowVersion = c.DateTime(nullable: false),
                        createBy = c.String(nullable: false, maxLength: 50),
                        createTime = c.DateTime(nullable: false),
                        modifiedBy = c.String(nullable: false, maxLength: 50),
                        modifiedTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.tenantId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.Tenant");
            DropTable("dbo.Subcustomer");
            DropTable("dbo.QuoteRecord");
            DropTable("dbo.EventReportQuestionAnswer");
            DropTable("dbo.EventReportQuestion");
            DropTable("dbo.EventReportCategory");
            DropTable("dbo.EventReportAnswer");
            DropTable("dbo.EventReport");
            DropTable("dbo.EventLog");
            DropTable("dbo.PricingListActive");
            DropTable("dbo.FeatureManager");
            DropTable("dbo.EventRecommendation");
            DropTable("dbo.Customer");
            DropTable("dbo.BillingShow");
            DropTable("dbo.App");
        }
    }
}
