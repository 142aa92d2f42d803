/*
 * Defines two disposable contracts that mirror part of the Entity Framework 6 DbContext surface
 * (Database, SaveChanges and both Entry overloads), so callers can depend on an interface instead
 * of a concrete context. The first adds four entity sets and typed get, set and delete accessors
 * for configuration values addressed by a SystemConfigKeyAzure key, optionally narrowed by a
 * string id. The second carries only the shared DbContext members. Every typed getter returns a
 * nullable type, so callers must be ready for null.
 */
using System;
using System.Data.Entity;
using RALVIDOR.DataModel.TablesV1;
using System.Data.Entity.Infrastructure;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.DataModel.Interfaces
{
    public interface IFRCDbAzureCentralContext: IDisposable
    {
        Database Database { get; }

        int SaveChanges();
        DbEntityEntry Entry(object entity);
        DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;

        DbSet<SystemConfigValue> SystemConfigValues { get; set; }
        DbSet<ExtApiAuth> ExtApiAuths { get; set; }
        DbSet<SyncServiceAuth> SyncServiceAuths { get; set; }
        DbSet<UserTokenCache> UserTokenCacheList { get; set; }

        /// <summary>
        /// Overloads without idParam address a value by key alone, while the idParam overloads
        /// qualify the same key with a string identifier.
        /// </summary>
        string GetSystemConfigValueString( SystemConfigKeyAzure keyParam );

        string GetSystemConfigValueString( SystemConfigKeyAzure keyParam, string idParam );

        void SetSystemConfigValueString( SystemConfigKeyAzure keyParam, string valueParam );

        void SetSystemConfigValueString( SystemConfigKeyAzure keyParam, string idParam, string valueParam );

        /// <summary>
        /// The numeric and Boolean accessors use nullable types, so a getter can return null and a
        /// setter accepts null as a value.
        /// </summary>
        int? GetSystemConfigValueInt32( SystemConfigKeyAzure keyParam );

        int? GetSystemConfigValueInt32( SystemConfigKeyAzure keyParam, string idParam );

        void SetSystemConfigValueInt32( SystemConfigKeyAzure keyParam, int? valueParam );

        void SetSystemConfigValueInt32( SystemConfigKeyAzure keyParam, string idParam, int? valueParam );

        short? GetSystemConfigValueInt16( SystemConfigKeyAzure keyParam );

        short? GetSystemConfigValueInt16( SystemConfigKeyAzure keyParam, string idParam );

        void SetSystemConfigValueInt16( SystemConfigKeyAzure keyParam, short? valueParam );

        void SetSystemConfigValueInt16( SystemConfigKeyAzure keyParam, string idParam, short? valueParam );

        uint? GetSystemConfigValueUInt32( SystemConfigKeyAzure keyParam );
        
        uint? GetSystemConfigValueUInt32( SystemConfigKeyAzure keyParam, string idParam );
        
        void SetSystemConfigValueUInt32( SystemConfigKeyAzure keyParam, uint? valueParam );

        void SetSystemConfigValueUInt32( SystemConfigKeyAzure keyParam, string idParam, uint? valueParam );

        ushort? GetSystemConfigValueUInt16( SystemConfigKeyAzure keyParam );
        
        ushort? GetSystemConfigValueUInt16( SystemConfigKeyAzure keyParam, string idParam );

        void SetSystemConfigValueUInt16( SystemConfigKeyAzure keyParam, ushort? valueParam );

        void SetSystemConfigValueUInt16( SystemConfigKeyAzure keyParam, string idParam, ushort? valueParam );

        bool? GetSystemConfigValueBoolean( SystemConfigKeyAzure keyParam );

        bool? GetSystemConfigValueBoolean( SystemConfigKeyAzure keyParam, string idParam );

        void SetSystemConfigValueBoolean( SystemConfigKeyAzure keyParam, bool? valueParam );

        void SetSystemConfigValueBoolean( SystemConfigKeyAzure keyParam, string idParam, bool? valueParam );

        /// <summary>
        /// Removes a value by key, or by key plus id, mirroring the two addressing forms used by
        /// the getters and setters.
        /// </summary>
        void DeleteSystemConfigValue( SystemConfigKeyAzure keyParam );

        void DeleteSystemConfigValue( SystemConfigKeyAzure keyParam, string idParam );
    }

    /// <summary>
    /// Holds only the DbContext members it shares with the central context, with no entity sets and
    /// no configuration accessors.
    /// </summary>
    public interface IFRCDbAzureContext: IDisposable
    {
        Database Database { get; }

        int SaveChanges();
        DbEntityEntry Entry(object entity);
        DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;
    }
}
