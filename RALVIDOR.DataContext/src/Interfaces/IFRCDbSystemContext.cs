/*
 * Declares a database context contract that exposes entity sets for events, tournaments, teams,
 * seasons, districts, awards, system logs and field API credentials. It also exposes typed get,
 * set and delete operations on configuration values keyed by SystemConfigKey. Each value type has
 * a getter and setter taking only the key, plus overloads that add a string id, so a value can be
 * addressed by key alone or by key and id. Getters return nullable types and setters accept them.
 * It also extends IFMSDbContext.
 */
using Microsoft.EntityFrameworkCore;
using System;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.DataContext.Interfaces
{
    /// <summary>
    /// Because it also extends IDisposable, whoever obtains this context is responsible for
    /// disposing it, typically with a using block.
    /// </summary>
    public interface IFRCDbSystemContext
        : DataModel.Interfaces.IFMSDbContext, IDisposable
    {
        DbSet<Award> Awards { get; set; }
        DbSet<FIRSTEvent> FIRSTEvents { get; set; }
        DbSet<Tournament> Tournaments { get; set; }
        DbSet<EventRegistration> EventRegistrations { get; set; }
        DbSet<EventWeek> EventWeeks { get; set; }
        DbSet<Team> Teams { get; set; }
        DbSet<TeamDetail> TeamDetails { get; set; }
        DbSet<Season> Seasons { get; set; }
        DbSet<SystemConfigValue> SystemConfigValues { get; set; }
        DbSet<District> Districts { get; set; }
        DbSet<RALVIDORSystemLog> RALVIDORSystemLog { get; set; }
        DbSet<FieldApiAuth> FieldApiAuths { get; set; }

        string GetSystemConfigValueString(SystemConfigKey keyParam);
        string GetSystemConfigValueString(SystemConfigKey keyParam, string idParam);
        void SetSystemConfigValueString(SystemConfigKey keyParam, string valueParam);
        void SetSystemConfigValueString(SystemConfigKey keyParam, string idParam, string valueParam);

        /// <summary>
        /// The Int32, Int16, UInt32, UInt16 and Boolean groups all return nullable results, so
        /// callers must handle null as well as a value.
        /// </summary>
        Int32? GetSystemConfigValueInt32(SystemConfigKey keyParam);
        Int32? GetSystemConfigValueInt32(SystemConfigKey keyParam, string idParam);
        void SetSystemConfigValueInt32(SystemConfigKey keyParam, Int32? valueParam);
        void SetSystemConfigValueInt32(SystemConfigKey keyParam, string idParam, Int32? valueParam);

        Int16? GetSystemConfigValueInt16(SystemConfigKey keyParam);
        Int16? GetSystemConfigValueInt16(SystemConfigKey keyParam, string idParam);
        void SetSystemConfigValueInt16(SystemConfigKey keyParam, Int16? valueParam);
        void SetSystemConfigValueInt16(SystemConfigKey keyParam, string idParam, Int16? valueParam);

        UInt32? GetSystemConfigValueUInt32(SystemConfigKey keyParam);
        UInt32? GetSystemConfigValueUInt32(SystemConfigKey keyParam, string idParam);
        void SetSystemConfigValueUInt32(SystemConfigKey keyParam, UInt32? valueParam);
        void SetSystemConfigValueUInt32(SystemConfigKey keyParam, string idParam, UInt32? valueParam);

        /// <summary>
        /// ushort? and UInt16? name the same type in C#, so this pair matches the other groups
        /// despite the different spelling.
        /// </summary>
        ushort? GetSystemConfigValueUInt16(SystemConfigKey keyParam);
        UInt16? GetSystemConfigValueUInt16(SystemConfigKey keyParam, string idParam);
        void SetSystemConfigValueUInt16(SystemConfigKey keyParam, UInt16? valueParam);
        void SetSystemConfigValueUInt16(SystemConfigKey keyParam, string idParam, UInt16? valueParam);

        Boolean? GetSystemConfigValueBoolean(SystemConfigKey keyParam);
        Boolean? GetSystemConfigValueBoolean(SystemConfigKey keyParam, string idParam);
        void SetSystemConfigValueBoolean(SystemConfigKey keyParam, Boolean? valueParam);
        void SetSystemConfigValueBoolean(SystemConfigKey keyParam, string idParam, Boolean? valueParam);

        /// <summary>
        /// Deletion offers the same key-only and key-plus-id overloads as the getters and setters.
        /// </summary>
        void DeleteSystemConfigValue(SystemConfigKey keyParam);
        void DeleteSystemConfigValue(SystemConfigKey keyParam, string idParam);
    }
}
