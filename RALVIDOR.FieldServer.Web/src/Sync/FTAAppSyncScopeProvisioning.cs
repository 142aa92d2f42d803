/*
 * Creates, checks and removes the three sync templates of the FTA app: System, Event and
 * EventNote. Each Provision method builds a template-type SqlSyncScopeProvisioning with the FTAApp
 * prefix and does nothing if the template already exists. Otherwise it describes the scope's
 * tables, some with a fixed column list and others with every column. It then sets each creation
 * option to CreateOrUseExisting, generates the SQL script, renames select-changes procedures with
 * a regex and runs the script through SMO. Each scope's Exists and Deprovision methods use the
 * same prefix and scope name, so the three methods act on the same objects.
 */
using Microsoft.SqlServer.Management.Common;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServer;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace RALVIDOR.FieldServer.Web.Sync;

public static class FTAAppSyncScopeProvisioning
{
    /// <summary>
    /// Object prefix applied to every provisioning and deprovisioning object in this class, so
    /// Provision, Exists and Deprovision for a scope all address the same FTAApp-prefixed objects.
    /// FTAAppSystemSyncService sets FTAApp as its sync object prefix too.
    /// </summary>
    private const string Prefix = "FTAApp";

    /// <summary>
    /// Template name for the System scope, shared by ProvisionSystemTemplate, SystemTemplateExists
    /// and DeprovisionSystem, and matching the scope that the System sync service enables.
    /// </summary>
    private const string SystemScope = "System";

    private const string SELECT_CHANGES_SP_REGEX = @"(?<prefix>\[dbo\]\.\[)(?<suffix>[A-Za-z]+_selectchanges\])";

    /// <summary>
    /// Finds schema-qualified select-changes procedure names in a generated script. For
    /// [dbo].[Team_selectchanges], the prefix group is [dbo].[ and the suffix group is
    /// Team_selectchanges]. Only letters may come before _selectchanges, so a name such as
    /// [dbo].[FTAApp_Team_selectchanges] has an underscore in that run and is not matched.
    /// </summary>
    private static Regex selectChangesSPRegex = new Regex(@"(?<prefix>\[dbo\]\.\[)(?<suffix>[A-Za-z]+_selectchanges\])", RegexOptions.Compiled);

    /// <summary>
    /// Rebuilds each match with FTAApp_ inserted after the schema, so [dbo].[Team_selectchanges]
    /// becomes [dbo].[FTAApp_Team_selectchanges]. The result no longer matches the pattern, so
    /// running the replacement again leaves it unchanged.
    /// </summary>
    private static string replacementSegment = @"${prefix}FTAApp_${suffix}";

    // SYSTEM

    // SCOPE - SYSTEM - TABLES - TOURNAMENT        
    private const string TournamentTable = @"dbo.Tournament";

    // SCOPE - SYSTEM - TABLES - FIRSTEVENT
    private const string FIRSTEventTable = @"dbo.FIRSTEvent";

    // SCOPE - SYSTEM - TABLES - TEAM
    private const string TeamTable = @"dbo.Team"; 

    // EVENT

    private const string EventScope = "Event";

    // SCOPE - EVENT - TABLES - EVENTNOTEHISTORICAL
    private const string EventNoteHistoricalTable = @"dbo.EventNoteHistorical";

    // SCOPE - EVENT - TABLES - EVENT PARTICIPANT
    private const string EventParticipantTable = @"dbo.EventParticipant";

    // SCOPE - EVENT - TABLES - MATCH
    private const string MatchTable = @"dbo.Match";

    // SCOPE - EVENT - TABLES - MATCH STATION STATUS
    private const string MatchStationStatusTable = @"dbo.MatchStationStatus";

    // SCOPE - EVENT - TABLES - SCHEDULE DETAIL
    private const string ScheduleDetailTable = @"dbo.ScheduleDetail";

    // SCOPE - EVENT - TABLES - SCHEDULE PARAMETER
    private const string ScheduleParameterTable = @"dbo.ScheduleParameter";

    // SCOPE - EVENT - TABLES - SCHEDULE PARAMETER BREAK
    private const string ScheduleParameterBreakTable = @"dbo.ScheduleParameterBreak";

    // SCOPE - EVENT - TABLES - SCHEDULE PARAMETER CYCLE
    private const string ScheduleParameterCycleTable = @"dbo.ScheduleParameterCycle";

    // SCOPE - EVENT - TABLES - SCHEDULE PARAMETER DAY
    private const string ScheduleParameterDayTable = @"dbo.ScheduleParameterDay";

    // SCOPE - EVENT - TABLES - SCHEDULE STATION
    private const string ScheduleStationTable = @"dbo.ScheduleStation";

    // EVENTNOTE

    private const string EventNoteScope = "EventNote";

    // SCOPE - EVENTNOTE - TABLES - EVENTNOTE
    private const string EventNoteTable = @"dbo.EventNote";    

    /// <summary>
    /// Creates the System template (Tournament, FIRSTEvent and Team, each with a fixed column list)
    /// when it is absent. When the template exists, the method returns with no change, so calling
    /// it again does nothing.
    /// </summary>
    public static void ProvisionSystemTemplate(SqlConnection connectionParam)
    {
        // Creates an empty provisioning object for the selected scope (SYSTEM)
        SqlSyncScopeProvisioning SystemScopeProvisioning = new SqlSyncScopeProvisioning(connectionParam, SqlSyncScopeProvisioningType.Template);
        // Set before the existence check, so the check, the generated script and the later filter
        // all use the FTAApp prefix.
        SystemScopeProvisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;

        // Only provision the SYSTEM scope if it doesn't already exist
        if (!SystemScopeProvisioning.TemplateExists(FTAAppSyncScopeProvisioning.SystemScope))
        {
            // Create a new scope description and add the appropriate tables to this scope
            DbSyncScopeDescription SystemScopeDesc = new DbSyncScopeDescription(FTAAppSyncScopeProvisioning.SystemScope);

            // SCOPE - SYSTEM - TABLES - TOURNAMENT
            Collection<string> TournamentTableSyncColumns = new Collection<string>();
            // Only the listed columns go into the scope. The description builder reads their
            // definitions from the live dbo.Tournament table over connectionParam, so each name
            // has to exist there.
            TournamentTableSyncColumns.Add("RALVIDOREventId");
            TournamentTableSyncColumns.Add("TournamentType");
            TournamentTableSyncColumns.Add("TournamentCode");
            TournamentTableSyncColumns.Add("ModifiedOn");
            TournamentTableSyncColumns.Add("ModifiedBy");
            DbSyncTableDescription TournamentTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(TournamentTable, TournamentTableSyncColumns, connectionParam);
            SystemScopeDesc.Tables.Add(TournamentTableDesc);

            // SCOPE - SYSTEM - TABLES - FIRSTEVENT
            Collection<string> FIRSTEventTableSyncColumns = new Collection<string>();
            // IsActive is synced here, and it is also the column the Team filter below uses to
            // pick the active event.
            FIRSTEventTableSyncColumns.Add("RALVIDOREventId");
            FIRSTEventTableSyncColumns.Add("EventName");
            FIRSTEventTableSyncColumns.Add("StartDate");
            FIRSTEventTableSyncColumns.Add("EndDate");
            FIRSTEventTableSyncColumns.Add("City");
            FIRSTEventTableSyncColumns.Add("StateProv");
            FIRSTEventTableSyncColumns.Add("Country");
            FIRSTEventTableSyncColumns.Add("TimeZone");
            FIRSTEventTableSyncColumns.Add("IsActive");
            FIRSTEventTableSyncColumns.Add("ActiveTournamentLevel");
            FIRSTEventTableSyncColumns.Add("NumberOfFields");
            FIRSTEventTableSyncColumns.Add("WeekNumber");
            FIRSTEventTableSyncColumns.Add("ModifiedOn");
            FIRSTEventTableSyncColumns.Add("ModifiedBy");
            DbSyncTableDescription FIRSTEventTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(FIRSTEventTable, FIRSTEventTableSyncColumns, connectionParam);
            SystemScopeDesc.Tables.Add(FIRSTEventTableDesc);

            // SCOPE - SYSTEM - TABLES - TEAM
            Collection<string> TeamTableSyncColumns = new Collection<string>();
            // RALVIDORTeamId is listed here and is later also added as the Team filter column.
            TeamTableSyncColumns.Add("RALVIDORTeamId");
            TeamTableSyncColumns.Add("TeamNumber");
            TeamTableSyncColumns.Add("TeamNameLong");
            TeamTableSyncColumns.Add("TeamNameShort");
            TeamTableSyncColumns.Add("City");
            TeamTableSyncColumns.Add("StateProv");
            TeamTableSyncColumns.Add("Country");
            TeamTableSyncColumns.Add("RookieYear");
            TeamTableSyncColumns.Add("ModifiedOn");
            TeamTableSyncColumns.Add("ModifiedBy");
            DbSyncTableDescription TeamTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(TeamTable, TeamTableSyncColumns, connectionParam);
            SystemScopeDesc.Tables.Add(TeamTableDesc);

            // Add scope description to the provisioning object and specify your changes to the default provisioning behavior
            SystemScopeProvisioning.PopulateFromScopeDescription(SystemScopeDesc);

            // CreateOrUseExisting makes the script reuse base tables, procedures, tracking tables
            // and triggers that already exist instead of creating them again, such as the data
            // tables that already hold event data.
            SystemScopeProvisioning.SetCreateTableDefault(DbSyncCreationOption.CreateOrUseExisting);
            SystemScopeProvisioning.SetCreateProceduresDefault(DbSyncCreationOption.CreateOrUseExisting);
            SystemScopeProvisioning.SetCreateTrackingTableDefault(DbSyncCreationOption.CreateOrUseExisting);
            SystemScopeProvisioning.SetCreateTriggersDefault(DbSyncCreationOption.CreateOrUseExisting);

            // Adding RALVIDORTeamId as a filter column keeps it in the Team tracking table, where
            // the clause reads it through the [side] alias. Only teams registered for the event
            // marked IsActive=1 pass. With no active event, the inner subquery yields NULL and no
            // team rows pass.
            SystemScopeProvisioning.Tables[TeamTable].AddFilterColumn("RALVIDORTeamId");
            SystemScopeProvisioning.Tables[TeamTable].FilterClause = "[side].[RALVIDORTeamId] IN (SELECT RALVIDORTeamId FROM [dbo].[EventRegistration] WHERE RALVIDOREventId=(SELECT RALVIDOREventId FROM [dbo].[FIRSTEvent] WHERE IsActive=1))";


            // Script() only produces SQL text and creates nothing yet, which lets the procedure
            // names be rewritten before the text is executed.
            string SystemScriptString = SystemScopeProvisioning.Script();

            // HACK to be compatible with SQL Output procedures service created in Xamarin and WPF
            SystemScriptString = selectChangesSPRegex.Replace(SystemScriptString, replacementSegment);

            // The edited script runs through SMO on the caller's connection; SMO's ExecuteNonQuery
            // handles GO batch separators, which a single SqlCommand would not.
            ServerConnection ServerConn = new ServerConnection(connectionParam);
            Microsoft.SqlServer.Management.Smo.Server SMOserver = new Microsoft.SqlServer.Management.Smo.Server(ServerConn);

            SMOserver.ConnectionContext.ExecuteNonQuery(SystemScriptString);
        }
    }

    /// <summary>
    /// Drops the System template objects made under the FTAApp prefix. FTAAppSystemSyncService
    /// calls it on scope reset, after checking SystemTemplateExists.
    /// </summary>
    public static void DeprovisionSystem(SqlConnection connectionParam)
    {
        SqlSyncScopeDeprovisioning ScopeDeprovisioning = new SqlSyncScopeDeprovisioning(connectionParam);
        ScopeDeprovisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;
        ScopeDeprovisioning.DeprovisionTemplate(FTAAppSyncScopeProvisioning.SystemScope);
    }

    /// <summary>
    /// Reports whether the FTAApp-prefixed System template exists. FTAAppSystemSyncService uses it
    /// to decide whether to provision or deprovision.
    /// </summary>
    public static bool SystemTemplateExists(SqlConnection connectionParam)
    {
        SqlSyncScopeProvisioning ScopeProvisioning = new SqlSyncScopeProvisioning(connectionParam, SqlSyncScopeProvisioningType.Template);
        ScopeProvisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;
        return ScopeProvisioning.TemplateExists(FTAAppSyncScopeProvisioning.SystemScope);
    }

    /// <summary>
    /// Same flow as ProvisionSystemTemplate for the ten Event tables, but with no filter clause, so
    /// every row of those tables is tracked. A second call finds the template and does nothing.
    /// </summary>
    public static void ProvisionEventTemplate(SqlConnection connectionParam)
    {
        // Creates an empty provisioning object for the selected scope (EVENT)
        SqlSyncScopeProvisioning EventScopeProvisioning = new SqlSyncScopeProvisioning(connectionParam, SqlSyncScopeProvisioningType.Template);
        EventScopeProvisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;

        // Only provision the EVENT scope if it doesn't already exist
        if (!EventScopeProvisioning.TemplateExists(FTAAppSyncScopeProvisioning.EventScope))
        {
            // Create a new scope description and add the appropriate tables to this scope
            DbSyncScopeDescription EventScopeDesc = new DbSyncScopeDescription(FTAAppSyncScopeProvisioning.EventScope);

            // SCOPE - EVENT - TABLES - EVENTNOTEHISTORICAL
            DbSyncTableDescription EventNoteHistoricalTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(EventNoteHistoricalTable, connectionParam);
            // This overload takes no column list, so every column in the table when the template
            // is scripted is synced. The same holds for MatchStationStatus and the schedule
            // parameter tables.
            EventScopeDesc.Tables.Add(EventNoteHistoricalTableDesc);

            // SCOPE - EVENT - TABLES - EVENT PARTICIPANT
            Collection<string> EventParticipantTableSyncColumns = new Collection<string>();
            // EventParticipant, Match, ScheduleDetail and ScheduleStation sync only their listed
            // columns, and each name has to exist in the live table for the description builder.
            EventParticipantTableSyncColumns.Add("RALVIDOREventId");
            EventParticipantTableSyncColumns.Add("RALVIDORTeamId");
            EventParticipantTableSyncColumns.Add("IsActive");
            EventParticipantTableSyncColumns.Add("WPAKey");
            EventParticipantTableSyncColumns.Add("WPAKeyStatus");
            EventParticipantTableSyncColumns.Add("ModifiedOn");
            EventParticipantTableSyncColumns.Add("ModifiedBy");
            DbSyncTableDescription EventParticipantTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(EventParticipantTable, EventParticipantTableSyncColumns, connectionParam);
            EventScopeDesc.Tables.Add(EventParticipantTableDesc);

            // SCOPE - EVENT - TABLES - MATCH
            Collection<string> MatchTableSyncColumns = new Collection<string>();
            MatchTableSyncColumns.Add("RALVIDORMatchId");
            MatchTableSyncColumns.Add("RALVIDORScheduleDetailId");
            MatchTableSyncColumns.Add("PlayNumber");
            MatchTableSyncColumns.Add("AutoStartTime");
            MatchTableSyncColumns.Add("CycleTime");
            MatchTableSyncColumns.Add("RedScore");
            MatchTableSyncColumns.Add("BlueScore");
            MatchTableSyncColumns.Add("ModifiedOn");
            MatchTableSyncColumns.Add("ModifiedBy");
            MatchTableSyncColumns.Add("RALVIDOREventId");
            DbSyncTableDescription MatchTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(MatchTable, MatchTableSyncColumns, connectionParam);
            EventScopeDesc.Tables.Add(MatchTableDesc);

            // SCOPE - EVENT - TABLES - MATCH STATION STATUS
            DbSyncTableDescription MatchStationStatusTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(MatchStationStatusTable, connectionParam);
            EventScopeDesc.Tables.Add(MatchStationStatusTableDesc);

            // SCOPE - EVENT - TABLES - SCHEDULE DETAIL
            Collection<string> ScheduleDetailTableSyncColumns = new Collection<string>();
            ScheduleDetailTableSyncColumns.Add("RALVIDORScheduleDetailId");
            ScheduleDetailTableSyncColumns.Add("RALVIDOREventId");
            ScheduleDetailTableSyncColumns.Add("TournamentLevel");
            ScheduleDetailTableSyncColumns.Add("MatchNumber");
            ScheduleDetailTableSyncColumns.Add("FieldType");
            ScheduleDetailTableSyncColumns.Add("Description");
            ScheduleDetailTableSyncColumns.Add("StartTime");
            ScheduleDetailTableSyncColumns.Add("ModifiedOn");
            ScheduleDetailTableSyncColumns.Add("ModifiedBy");
            DbSyncTableDescription ScheduleDetailTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(ScheduleDetailTable, ScheduleDetailTableSyncColumns, connectionParam);
            EventScopeDesc.Tables.Add(ScheduleDetailTableDesc);

            // SCOPE - EVENT - TABLES - SCHEDULE PARAMETER
            DbSyncTableDescription ScheduleParameterTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(ScheduleParameterTable, connectionParam);
            EventScopeDesc.Tables.Add(ScheduleParameterTableDesc);

            // SCOPE - EVENT - TABLES - SCHEDULE PARAMETER BREAK
            DbSyncTableDescription ScheduleParameterBreakTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(ScheduleParameterBreakTable, connectionParam);
            EventScopeDesc.Tables.Add(ScheduleParameterBreakTableDesc);

            // SCOPE - EVENT - TABLES - SCHEDULE PARAMETER CYCLE
            DbSyncTableDescription ScheduleParameterCycleTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(ScheduleParameterCycleTable, connectionParam);
            EventScopeDesc.Tables.Add(ScheduleParameterCycleTableDesc);

            // SCOPE - EVENT - TABLES - SCHEDULE PARAMETER DAY
            DbSyncTableDescription ScheduleParameterDayTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(ScheduleParameterDayTable, connectionParam);
            EventScopeDesc.Tables.Add(ScheduleParameterDayTableDesc);

            // SCOPE - EVENT - TABLES - SCHEDULE STATION
            Collection<string> ScheduleStationTableSyncColumns = new Collection<string>();
            ScheduleStationTableSyncColumns.Add("RALVIDORScheduleDetailId");
            ScheduleStationTableSyncColumns.Add("Alliance");
            ScheduleStationTableSyncColumns.Add("Station");
            ScheduleStationTableSyncColumns.Add("RALVIDOREventId");
            ScheduleStationTableSyncColumns.Add("RALVIDORTeamId");
            ScheduleStationTableSyncColumns.Add("IsSurrogate");
            ScheduleStationTableSyncColumns.Add("ModifiedOn");
            ScheduleStationTableSyncColumns.Add("ModifiedBy");
            DbSyncTableDescription ScheduleStationTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(ScheduleStationTable, ScheduleStationTableSyncColumns, connectionParam);
            EventScopeDesc.Tables.Add(ScheduleStationTableDesc);

            // Add scope description to the provisioning object and specify your changes to the default provisioning behavior
            EventScopeProvisioning.PopulateFromScopeDescription(EventScopeDesc);

            // As for System, existing tables, procedures, tracking tables and triggers are reused
            // rather than created again.
            EventScopeProvisioning.SetCreateTableDefault(DbSyncCreationOption.CreateOrUseExisting);
            EventScopeProvisioning.SetCreateProceduresDefault(DbSyncCreationOption.CreateOrUseExisting);
            EventScopeProvisioning.SetCreateTrackingTableDefault(DbSyncCreationOption.CreateOrUseExisting);
            EventScopeProvisioning.SetCreateTriggersDefault(DbSyncCreationOption.CreateOrUseExisting);

            // The Event script is generated, rewritten with the select-changes regex and executed
            // in the same order as the System template.
            string EventScriptString = EventScopeProvisioning.Script();

            // HACK to be compatible with SQL Output procedures service created in Xamarin and WPF
            EventScriptString = selectChangesSPRegex.Replace(EventScriptString, replacementSegment);

            // Runs the edited Event script through SMO on the caller's connection.
            ServerConnection ServerConn = new ServerConnection(connectionParam);
            Microsoft.SqlServer.Management.Smo.Server SMOserver = new Microsoft.SqlServer.Management.Smo.Server(ServerConn);

            SMOserver.ConnectionContext.ExecuteNonQuery(EventScriptString);
        }
    }
    /// <summary>
    /// Reports whether the FTAApp-prefixed Event template exists.
    /// </summary>
    public static bool EventTemplateExists(SqlConnection connectionParam)
    {
        SqlSyncScopeProvisioning ScopeProvisioning = new SqlSyncScopeProvisioning(connectionParam, SqlSyncScopeProvisioningType.Template);
        ScopeProvisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;
        return ScopeProvisioning.TemplateExists(FTAAppSyncScopeProvisioning.EventScope);
    }

    /// <summary>
    /// Drops the Event template objects under the FTAApp prefix without first checking that the
    /// template exists.
    /// </summary>
    public static void DeprovisionEvent(SqlConnection connectionParam)
    {
        SqlSyncScopeDeprovisioning ScopeDeprovisioning = new SqlSyncScopeDeprovisioning(connectionParam);
        ScopeDeprovisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;
        ScopeDeprovisioning.DeprovisionTemplate(FTAAppSyncScopeProvisioning.EventScope);
    }

    /// <summary>
    /// Provisions the EventNote template: the single dbo.EventNote table with all its columns and
    /// no filter, through the same check, script, rewrite and execute steps as the other scopes.
    /// </summary>
    public static void ProvisionEventNoteTemplate(SqlConnection connectionParam)
    {
        // Creates an empty provisioning object for the selected scope (EVENTNOTE)
        SqlSyncScopeProvisioning EventNoteScopeProvisioning = new SqlSyncScopeProvisioning(connectionParam, SqlSyncScopeProvisioningType.Template);
        EventNoteScopeProvisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;

        // Only provision the EVENTNOTE scope if it doesn't already exist
        if (!EventNoteScopeProvisioning.TemplateExists(FTAAppSyncScopeProvisioning.EventNoteScope))
        {
            // Create a new scope description and add the appropriate tables to this scope
            DbSyncScopeDescription EventNoteScopeDesc = new DbSyncScopeDescription(FTAAppSyncScopeProvisioning.EventNoteScope);

            // SCOPE - EVENTNOTE - TABLES - EVENTNOTE
            DbSyncTableDescription EventNoteTableDesc = SqlSyncDescriptionBuilder.GetDescriptionForTable(EventNoteTable, connectionParam);
            EventNoteScopeDesc.Tables.Add(EventNoteTableDesc);

            // Add scope description to the provisioning object and specify your changes to the default provisioning behavior
            EventNoteScopeProvisioning.PopulateFromScopeDescription(EventNoteScopeDesc);

            // Creation defaults are the same as for the other scopes, so an existing EventNote
            // table is used instead of being created again.
            EventNoteScopeProvisioning.SetCreateTableDefault(DbSyncCreationOption.CreateOrUseExisting);
            EventNoteScopeProvisioning.SetCreateProceduresDefault(DbSyncCreationOption.CreateOrUseExisting);
            EventNoteScopeProvisioning.SetCreateTrackingTableDefault(DbSyncCreationOption.CreateOrUseExisting);
            EventNoteScopeProvisioning.SetCreateTriggersDefault(DbSyncCreationOption.CreateOrUseExisting);



            string EventNoteScriptString = EventNoteScopeProvisioning.Script();

            // HACK to be compatible with SQL Output procedures service created in Xamarin and WPF
            EventNoteScriptString = selectChangesSPRegex.Replace(EventNoteScriptString, replacementSegment);

            // Executed through SMO like the other scope scripts.
            ServerConnection ServerConn = new ServerConnection(connectionParam);
            Microsoft.SqlServer.Management.Smo.Server SMOserver = new Microsoft.SqlServer.Management.Smo.Server(ServerConn);

            SMOserver.ConnectionContext.ExecuteNonQuery(EventNoteScriptString);
        }
    }
    /// <summary>
    /// Reports whether the FTAApp-prefixed EventNote template exists.
    /// </summary>
    public static bool EventNoteTemplateExists(SqlConnection connectionParam)
    {
        SqlSyncScopeProvisioning ScopeProvisioning = new SqlSyncScopeProvisioning(connectionParam, SqlSyncScopeProvisioningType.Template);
        ScopeProvisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;
        return ScopeProvisioning.TemplateExists(FTAAppSyncScopeProvisioning.EventNoteScope);
    }

    /// <summary>
    /// Drops the EventNote template objects created under the FTAApp prefix.
    /// </summary>
    public static void DeprovisionEventNote(SqlConnection connectionParam)
    {
        SqlSyncScopeDeprovisioning ScopeDeprovisioning = new SqlSyncScopeDeprovisioning(connectionParam);
        ScopeDeprovisioning.ObjectPrefix = FTAAppSyncScopeProvisioning.Prefix;
        ScopeDeprovisioning.DeprovisionTemplate(FTAAppSyncScopeProvisioning.EventNoteScope);
    }
}
