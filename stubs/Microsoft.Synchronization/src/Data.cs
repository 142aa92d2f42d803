// Stand-in for Sync Framework's Microsoft.Synchronization.Data and .Data.SqlServer (scope provisioning of a
// SQL Server database, and the SqlSyncProvider that RALVIDOR.SyncService.Base's sync service drives):
// descriptions are kept as plain objects; the members that read or change the database's sync objects, or build
// and apply change batches, need the Sync Framework engine and throw NotSupportedException.
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;

namespace Microsoft.Synchronization.Data
{
    public enum DbSyncCreationOption
    {
        Skip = 0,
        Create = 1,
        CreateOrUseExisting = 2
    }

    /// <summary>A table of a sync scope.</summary>
    public class DbSyncTableDescription
    {
        public DbSyncTableDescription(string tableName)
        {
            GlobalName = tableName;
        }

        public string GlobalName { get; }
    }

    /// <summary>The tables of one sync scope.</summary>
    public class DbSyncScopeDescription
    {
        public DbSyncScopeDescription(string scopeName)
        {
        }

        public Collection<DbSyncTableDescription> Tables { get; } = new Collection<DbSyncTableDescription>();
    }

    /// <summary>Thrown when a scope is used that was never provisioned in the database.</summary>
    public class DbNotProvisionedException : Exception
    {
        public DbNotProvisionedException(string message) : base(message)
        {
        }
    }

    internal static class SyncEngine
    {
        public static NotSupportedException Missing(string what)
            => new NotSupportedException(what + " needs the Sync Framework engine and SQL Server, which are not available here.");
    }
}

namespace Microsoft.Synchronization.Data.SqlServer
{
    public enum SqlSyncScopeProvisioningType
    {
        Scope = 0,
        Template = 1
    }

    /// <summary>A table of a scope being provisioned: its filter column and clause, which only the engine's Script reads.</summary>
    public class SqlSyncTableProvisioning
    {
        public SqlSyncTableProvisioning(DbSyncTableDescription description)
        {
            Description = description;
        }

        public DbSyncTableDescription Description { get; }

        public string FilterClause { get; set; }

        public void AddFilterColumn(string columnName)
        {
        }
    }

    /// <summary>The tables of a provisioning, by table name.</summary>
    public class SqlSyncTableProvisioningCollection : KeyedCollection<string, SqlSyncTableProvisioning>
    {
        protected override string GetKeyForItem(SqlSyncTableProvisioning item) => item.Description.GlobalName;
    }

    /// <summary>The creation defaults only matter to the engine's Script, so they are not kept.</summary>
    public class SqlSyncScopeProvisioning
    {
        public SqlSyncScopeProvisioning(SqlConnection connection, SqlSyncScopeProvisioningType type)
        {
        }

        public SqlSyncScopeProvisioning(SqlConnection connection) : this(connection, SqlSyncScopeProvisioningType.Scope)
        {
        }

        public string ObjectPrefix { get; set; }

        public SqlSyncTableProvisioningCollection Tables { get; } = new SqlSyncTableProvisioningCollection();

        public bool TemplateExists(string templateName) => throw SyncEngine.Missing("SqlSyncScopeProvisioning.TemplateExists");

        public bool ScopeExists(string scopeName) => throw SyncEngine.Missing("SqlSyncScopeProvisioning.ScopeExists");

        public void PopulateFromScopeDescription(DbSyncScopeDescription scopeDescription)
        {
            foreach (var table in scopeDescription.Tables)
            {
                Tables.Add(new SqlSyncTableProvisioning(table));
            }
        }

        public void SetCreateTableDefault(DbSyncCreationOption option)
        {
        }

        public void SetCreateProceduresDefault(DbSyncCreationOption option)
        {
        }

        public void SetCreateTrackingTableDefault(DbSyncCreationOption option)
        {
        }

        public void SetCreateTriggersDefault(DbSyncCreationOption option)
        {
        }

        public string Script() => throw SyncEngine.Missing("SqlSyncScopeProvisioning.Script");
    }

    public class SqlSyncScopeDeprovisioning
    {
        public SqlSyncScopeDeprovisioning(SqlConnection connection)
        {
        }

        public string ObjectPrefix { get; set; }

        public void DeprovisionTemplate(string templateName) => throw SyncEngine.Missing("SqlSyncScopeDeprovisioning.DeprovisionTemplate");
    }

    public static class SqlSyncDescriptionBuilder
    {
        /// <summary>Describes a table with all its columns (none listed here: the real builder reads them from the database).</summary>
        public static DbSyncTableDescription GetDescriptionForTable(string tableName, SqlConnection connection)
        {
            return new DbSyncTableDescription(tableName);
        }

        /// <summary>Describes a table with the given columns (the real builder also reads their types from the database).</summary>
        public static DbSyncTableDescription GetDescriptionForTable(string tableName, Collection<string> columns, SqlConnection connection)
        {
            return new DbSyncTableDescription(tableName);
        }

        /// <summary>Reads the description of a provisioned scope from the database's sync tables.</summary>
        public static DbSyncScopeDescription GetDescriptionForScope(string scopeName, SqlConnection connection)
            => throw SyncEngine.Missing("SqlSyncDescriptionBuilder.GetDescriptionForScope");
    }

    /// <summary>The provider that syncs one scope of a SQL Server database; building and applying change
    /// batches is the engine's work.</summary>
    public class SqlSyncProvider : IDisposable
    {
        public SqlSyncProvider(string scopeName, SqlConnection connection)
        {
        }

        public event EventHandler<DbConnectionFailureEventArgs> DbConnectionFailure;
        public event EventHandler<DbApplyChangeFailedEventArgs> ApplyChangeFailed;
        public event EventHandler<DbApplyingChangesEventArgs> ApplyingChanges;
        public event EventHandler<ApplyMetadataFailedEventArgs> ApplyMetadataFailed;
        public event EventHandler<DbBatchAppliedEventArgs> BatchApplied;
        public event EventHandler<DbBatchSpooledEventArgs> BatchSpooled;
        public event EventHandler<DbChangesAppliedEventArgs> ChangesApplied;
        public event EventHandler<DbChangesSelectedEventArgs> ChangesSelected;
        public event EventHandler<DbSelectingChangesEventArgs> SelectingChanges;
        public event EventHandler<DbOutdatedEventArgs> SyncPeerOutdated;
        public event EventHandler<DbSyncProgressEventArgs> SyncProgress;

        public SyncCallbacks DestinationCallbacks { get; } = new SyncCallbacks();

        public string BatchingDirectory { get; set; }

        public SyncIdFormatGroup IdFormats => throw SyncEngine.Missing("SqlSyncProvider.IdFormats");

        public void BeginSession(SyncProviderPosition position, SyncSessionContext syncSessionContext)
            => throw SyncEngine.Missing("SqlSyncProvider.BeginSession");

        public void GetSyncBatchParameters(out uint batchSize, out SyncKnowledge knowledge)
            => throw SyncEngine.Missing("SqlSyncProvider.GetSyncBatchParameters");

        public ChangeBatch GetChangeBatch(uint batchSize, SyncKnowledge destinationKnowledge, out object changeDataRetriever)
            => throw SyncEngine.Missing("SqlSyncProvider.GetChangeBatch");

        public void ProcessChangeBatch(ConflictResolutionPolicy resolutionPolicy, ChangeBatch sourceChanges, object changeDataRetriever, SyncCallbacks syncCallbacks, SyncSessionStatistics sessionStatistics)
            => throw SyncEngine.Missing("SqlSyncProvider.ProcessChangeBatch");

        /// <summary>The connection belongs to the caller, so there is nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
