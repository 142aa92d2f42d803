/*
 * Entity Framework 6 context that maps a fixed set of event, match, team, schedule and
 * configuration tables and picks its database by season year or by an explicit connection. Every
 * constructor turns lazy loading off, and the static constructor registers one initializer for all
 * instances. OnModelCreating drops two default conventions and adds one mapping class per entity.
 * The typed system-config methods all follow one pattern. A row in SystemConfigValues is found by
 * the enum member's name plus an id, and the stored string is parsed into the requested type.
 * Setters insert or update the row and save at once, while a null or blank value deletes it.
 */
using RALVIDOR.DataModel.TablesV1.Mappings;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Microsoft.Azure;

using RALVIDOR.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.DataModel
{
    /// <summary>
    /// Binds this context to RALVIDORCloudDbConfiguration, so provider settings come from that class and
    /// not from the config file.
    /// </summary>
    [DbConfigurationType(typeof(RALVIDORCloudDbConfiguration))]
    public class SELVIBEXDbAzureContextV1 : DbContext,Interfaces.IFRCDbAzureContext
    {
        /// <summary>
        /// Because lazy loading is disabled in every constructor, navigation properties on entities
        /// from these sets stay unloaded unless a query includes them or they are loaded
        /// explicitly.
        /// </summary>
        public DbSet<AllianceAzure> Alliances { get; set; }
        public DbSet<AwardAzure> Awards { get; set; }
        public DbSet<AwardAssignmentAzure> AwardAssignments { get; set; }
        public DbSet<FIRSTEventAzure> FIRSTEvents { get; set; }
        public DbSet<EventNoteAzure> EventNotes { get; set; }
        public DbSet<EventRegistrationAzure> EventRegistrations { get; set; }
        public DbSet<EventParticipantAzure> EventParticipants { get; set; }
        public DbSet<TournamentAzure> Tournaments { get; set; }
        public DbSet<MatchAzure> Matches { get; set; }
        public DbSet<MatchStationStatusAzure> MatchStationStatuses { get; set; }
        public DbSet<MatchStationLogAzure> MatchStationLogs { get; set; }
        public DbSet<ScheduleDetailAzure> ScheduleDetails { get; set; }
        public DbSet<ScheduleStationAzure> Stations { get; set; }
        public DbSet<TeamAzure> Teams { get; set; }
        public DbSet<TeamRankingAzure> TeamRankings { get; set; }
        public DbSet<SeasonAzure> Seasons { get; set; }
        public DbSet<ScheduleParameterAzure> ScheduleParameters { get; set; }
        public DbSet<ScheduleParameterDayAzure> ScheduleParameterDays { get; set; }
        public DbSet<ScheduleParameterBreakAzure> ScheduleParameterBreaks { get; set; }
        public DbSet<SystemConfigValue> SystemConfigValues { get; set; }
        public DbSet<RegionAzure> Regions { get; set; }
        public DbSet<FieldApiAuth> FieldApiAuths { get; set; }
        public DbSet<RALVIDORSystemLog> RALVIDORSystemLog { get; set; }
        public DbSet<DistrictRankingAzure> DistrictRankings { get; set; }
        public DbSet<KeyVolunteerAzure> KeyVolunteers { get; set; }
        public DbSet<KeyVolunteerAssignmentAzure> KeyVolunteerAssignments { get; set; }

        /// <summary>
        /// Runs once per AppDomain before the first instance is built, so every constructor path
        /// shares the SELVIBEXDbAzureInitializerV1 initializer.
        /// </summary>
        static SELVIBEXDbAzureContextV1()
        {
            Database.SetInitializer<SELVIBEXDbAzureContextV1>(new SELVIBEXDbAzureInitializerV1());
        }


        /// <summary>
        /// Accepts years from 2006 through RALVIDORStaticValues.CurrentSeason inclusive. The cloud
        /// setting gives the name of a connectionStrings entry, and that entry's value is a format
        /// string whose {0} placeholder is filled in. For example, if CurrentSeason were 2024, then
        /// 2024 uses the current-year template with "2024", 2018 uses the historical template with
        /// "2018", and 2010 uses the historical template with "Historical". Both 2005 and 2025
        /// would throw.
        /// </summary>
        private static string GetConnectionString(int yearParam)
        {
            string _connString = string.Empty;
            if ((yearParam < 2006) || (yearParam > Base.RALVIDORStaticValues.CurrentSeason))
            {
                // A plain Exception is thrown, so callers cannot catch a narrower argument
                // exception type for a bad year.
                throw new Exception("Unsuported Season Requested");
            }
            if (yearParam == Base.RALVIDORStaticValues.CurrentSeason)
            {
                // If the setting names a connection string that is not in the config file, the
                // indexer returns null and reading ConnectionString throws a
                // NullReferenceException.
                _connString = string.Format(ConfigurationManager.ConnectionStrings[CloudConfigurationManager.GetSetting("SELVIBEXDbContextCurrentYear")].ConnectionString, yearParam);
            }
            else if (yearParam < 2015)
            {
                // All seasons before 2015 share a single database, so the year itself is not part
                // of the resulting connection string.
                _connString = string.Format(ConfigurationManager.ConnectionStrings[CloudConfigurationManager.GetSetting("SELVIBEXDbContextHistorical")].ConnectionString, "Historical");
            }
            else
            {
                // Seasons from 2015 up to the one before the current season each get their own
                // database, chosen by putting the year into the historical template.
                _connString = string.Format(ConfigurationManager.ConnectionStrings[CloudConfigurationManager.GetSetting("SELVIBEXDbContextHistorical")].ConnectionString, yearParam);
            }
            return _connString;

        }

        /// <summary>
        /// Uses the connection named by the "SELVIBEXDbAzureContext" cloud setting, with no season
        /// selection.
        /// </summary>
        public SELVIBEXDbAzureContextV1() : base(CloudConfigurationManager.GetSetting("SELVIBEXDbAzureContext"))
        {
            // This constructor does not chain to the others, so each one repeats the lazy-loading
            // switch. A new constructor has to do the same to behave alike.
            Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// GetConnectionString runs before the base constructor, so an out-of-range year throws
        /// before any connection object exists.
        /// </summary>
        public SELVIBEXDbAzureContextV1(int yearParam)
            : base(GetConnectionString(yearParam))
        {
            Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// The string goes straight to DbContext, which treats it as either a "name=..." config
        /// reference or a complete connection string.
        /// </summary>
        public SELVIBEXDbAzureContextV1(string connectionParam) : base(connectionParam)
        {
            Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// The provider's ConnectionString is read once, here; later changes to the provider do not
        /// affect this instance.
        /// </summary>
        public SELVIBEXDbAzureContextV1(Interfaces.IAzureDbConnectionStringProvider stringParam): base(stringParam.ConnectionString)
        {
            Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// Passing false for contextOwnsConnection means disposing the context leaves the supplied
        /// connection open and undisposed. The provider's owner remains responsible for it.
        /// </summary>
        public SELVIBEXDbAzureContextV1(Interfaces.IAzureTestDbConnectionProvider connectionParam) : base(connectionParam.Connection, false)
        {
            Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// EF builds and caches this model once per context type, so these settings apply to every
        /// instance whatever its connection.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without the cascade-delete convention, deleting a principal row does not
            // automatically remove its dependents. Related rows must be removed first, or the
            // relationship must be configured for cascade in a mapping.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();
            // Without pluralization, table names follow the entity class names unless a mapping
            // class sets a table name itself.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            // Each map configures keys, columns and relationships for exactly one of the DbSet
            // entity types above. A new DbSet normally needs its map added to this list as well.
            modelBuilder.Configurations.Add(new TablesV1.Mappings.AllianceAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.AwardAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.AwardAssignmentAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.FIRSTEventAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.EventNoteAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.EventRegistrationAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.EventParticipantAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.TournamentAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.MatchAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.MatchStationStatusAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.MatchStationLogAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.ScheduleDetailAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.ScheduleStationAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.TeamAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.TeamRankingAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.SeasonAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.ScheduleParameterAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.ScheduleParameterDayAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.ScheduleParameterBreakAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.SystemConfigValueMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.RegionAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.FieldApiAuthMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.RALVIDORSystemLogMap());
            modelBuilder.Configurations.Add(new TablesV1.Mappings.DistrictRankingAzureMap());
            // These two maps come from the TablesV1 namespace rather than TablesV1.Mappings.
            modelBuilder.Configurations.Add(new TablesV1.KeyVolunteerAzureMap());
            modelBuilder.Configurations.Add(new TablesV1.KeyVolunteerAssignmentAzureMap());

        }

        /// <summary>
        /// Getters build the key with Enum.GetName, while setters and delete use
        /// keyParam.ToString(). For a defined enum member both give the same member name, so reads
        /// and writes address the same row.
        /// </summary>
        private static string ConfigurationKeyToString(SystemConfigKeyAzure keyParam)
        {
            return Enum.GetName(typeof(SystemConfigKeyAzure), keyParam);
        }
        /// <summary>
        /// Overloads without an id pass string.Empty, so they always address the row whose ConfigId
        /// equals the empty string.
        /// </summary>
        public string GetSystemConfigValueString(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueString(keyParam, string.Empty);
        }
        public string GetSystemConfigValueString(SystemConfigKeyAzure keyParam, string idParam)
        {
            string _stringValue = null;
            string _keyString = ConfigurationKeyToString(keyParam);
            // Returns null when no row matches. If several rows share the key and id,
            // FirstOrDefault without ordering returns any one of them.
            SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == _keyString && x.ConfigId == idParam).FirstOrDefault();
            if (_sysConfig != null)
            {
                _stringValue = _sysConfig.ConfigValue;
            }
            return _stringValue;
        }
        public void SetSystemConfigValueString(SystemConfigKeyAzure keyParam, string valueParam)
        {
            SetSystemConfigValueString(keyParam, string.Empty, valueParam);
        }
        public void SetSystemConfigValueString(SystemConfigKeyAzure keyParam, string idParam, string valueParam)
        {
            // Trimming keeps a null value null and turns a whitespace-only value into an empty
            // one. So "  abc " is stored as "abc", while "   " falls through to deletion.
            valueParam = valueParam?.Trim();
            if (!string.IsNullOrEmpty(valueParam))
            {
                SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (_sysConfig == null)
                {
                    _sysConfig = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam };
                    SystemConfigValues.Add(_sysConfig);
                }
                else
                {
                    _sysConfig.ConfigValue = valueParam;
                }
                // SaveChanges commits every pending change tracked by this context, not just this
                // config row. Edits the caller has not yet saved are written in the same call.
                SaveChanges();
            }
            else
            {
                // Clearing a value removes its row, so a later get returns null, the same as a key
                // that was never set.
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public int? GetSystemConfigValueInt32(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueInt32(keyParam, string.Empty);
        }
        /// <summary>
        /// An unparseable stored value gives null, just like a missing row. For example, "12"
        /// returns 12, but "12.5" or "abc" returns null.
        /// </summary>
        public int? GetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, string idParam)
        {
            int? _i32Value = null;
            string _keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == _keyString && x.ConfigId == idParam).FirstOrDefault();
            if (_sysConfig != null)
            {
                int _tryValue;
                if (int.TryParse(_sysConfig.ConfigValue, out _tryValue))
                {
                    _i32Value = _tryValue;
                }
            }
            return _i32Value;
        }
        public void SetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, int? valueParam)
        {
            SetSystemConfigValueInt32(keyParam, string.Empty, valueParam);
        }
        /// <summary>
        /// Null deletes the row. Otherwise the number's ToString text is stored, which the matching
        /// getter parses back.
        /// </summary>
        public void SetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, string idParam, int? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (_sysConfig == null)
                {
                    _sysConfig = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    SystemConfigValues.Add(_sysConfig);
                }
                else
                {
                    _sysConfig.ConfigValue = valueParam.Value.ToString();
                }
                SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public short? GetSystemConfigValueInt16(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueInt16(keyParam, string.Empty);
        }
        /// <summary>
        /// Values outside -32768 to 32767 fail TryParse and return null. For example, "40000" gives
        /// null here but 40000 from GetSystemConfigValueInt32.
        /// </summary>
        public short? GetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, string idParam)
        {
            short? _i16Value = null;
            string _keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == _keyString && x.ConfigId == idParam).FirstOrDefault();
            if (_sysConfig != null)
            {
                short _tryValue;
                if (short.TryParse(_sysConfig.ConfigValue, out _tryValue))
                {
                    _i16Value = _tryValue;
                }
            }
            return _i16Value;
        }
        public void SetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, short? valueParam)
        {
            SetSystemConfigValueInt16(keyParam, string.Empty, valueParam);
        }
        /// <summary>
        /// The stored text must stay within short's range for GetSystemConfigValueInt16 to read it
        /// back, and any short written here always is.
        /// </summary>
        public void SetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, string idParam, short? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (_sysConfig == null)
                {
                    _sysConfig = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    SystemConfigValues.Add(_sysConfig);
                }
                else
                {
                    _sysConfig.ConfigValue = valueParam.Value.ToString();
                }
                SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public uint? GetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueUInt32(keyParam, string.Empty);
        }
        /// <summary>
        /// Negative text such as "-1" fails the unsigned parse and returns null.
        /// </summary>
        public uint? GetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, string idParam)
        {
            uint? _u32Value = null;
            string _keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == _keyString && x.ConfigId == idParam).FirstOrDefault();
            if (_sysConfig != null)
            {
                uint _tryValue;
                if (uint.TryParse(_sysConfig.ConfigValue, out _tryValue))
                {
                    _u32Value = _tryValue;
                }
            }
            return _u32Value;
        }
        public void SetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, uint? valueParam)
        {
            SetSystemConfigValueUInt32(keyParam, string.Empty, valueParam);
        }
        /// <summary>
        /// Writes the same key/id row as the other typed setters, so a key written as uint can be
        /// read by another typed getter only if its text parses in that type.
        /// </summary>
        public void SetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, string idParam, uint? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (_sysConfig == null)
                {
                    _sysConfig = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    SystemConfigValues.Add(_sysConfig);
                }
                else
                {
                    _sysConfig.ConfigValue = valueParam.Value.ToString();
                }
                SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public ushort? GetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueUInt16(keyParam, string.Empty);
        }
        /// <summary>
        /// Only 0 to 65535 parse. For example, "70000" or "-5" returns null.
        /// </summary>
        public ushort? GetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, string idParam)
        {
            ushort? _u16Value = null;
            string _keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == _keyString && x.ConfigId == idParam).FirstOrDefault();
            if (_sysConfig != null)
            {
                ushort _tryValue;
                if (ushort.TryParse(_sysConfig.ConfigValue, out _tryValue))
                {
                    _u16Value = _tryValue;
                }
            }
            return _u16Value;
        }
        public void SetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, ushort? valueParam)
        {
            SetSystemConfigValueUInt16(keyParam, string.Empty, valueParam);
        }
        /// <summary>
        /// As with the other setters, a null value deletes the row instead of storing empty text.
        /// </summary>
        public void SetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, string idParam, ushort? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (_sysConfig == null)
                {
                    _sysConfig = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    SystemConfigValues.Add(_sysConfig);
                }
                else
                {
                    _sysConfig.ConfigValue = valueParam.Value.ToString();
                }
                SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public bool? GetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueBoolean(keyParam, string.Empty);
        }
        /// <summary>
        /// bool.TryParse accepts "True" or "False" in any letter case, with surrounding whitespace.
        /// Text such as "1" or "yes" returns null.
        /// </summary>
        public bool? GetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, string idParam)
        {
            bool? _boolValue = null;
            string _keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == _keyString && x.ConfigId == idParam).FirstOrDefault();
            if (_sysConfig != null)
            {
                bool _tryValue;
                if (bool.TryParse(_sysConfig.ConfigValue, out _tryValue))
                {
                    _boolValue = _tryValue;
                }
            }
            return _boolValue;
        }
        public void SetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, bool? valueParam)
        {
            SetSystemConfigValueBoolean(keyParam, string.Empty, valueParam);
        }
        /// <summary>
        /// bool.ToString writes "True" or "False", which GetSystemConfigValueBoolean reads back as
        /// the same value.
        /// </summary>
        public void SetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, string idParam, bool? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (_sysConfig == null)
                {
                    _sysConfig = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    SystemConfigValues.Add(_sysConfig);
                }
                else
                {
                    _sysConfig.ConfigValue = valueParam.Value.ToString();
                }
                SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public void DeleteSystemConfigValue(SystemConfigKeyAzure keyParam)
        {
            DeleteSystemConfigValue(keyParam, string.Empty);
        }
        /// <summary>
        /// SingleOrDefault throws InvalidOperationException if more than one row matches, unlike
        /// the getters, which take the first. When nothing matches, nothing is removed and
        /// SaveChanges is not called.
        /// </summary>
        public void DeleteSystemConfigValue(SystemConfigKeyAzure keyParam, string idParam)
        {
            SystemConfigValue _sysConfig = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).SingleOrDefault();
            if (_sysConfig != null)
            {
                SystemConfigValues.Remove(_sysConfig);
                // Like the setters, this commits every other pending change tracked by the context
                // as well.
                SaveChanges();
            }
        }

        #region revealed methods

        /// <summary>
        /// These explicit interface implementations are reachable only through an
        /// IFRCDbAzureContext reference, and each one forwards to the matching DbContext base
        /// member.
        /// </summary>
        Database Interfaces.IFRCDbAzureContext.Database { get { return base.Database; } }
        DbEntityEntry Interfaces.IFRCDbAzureContext.Entry(object entity) { return base.Entry(entity); }
        DbEntityEntry<TEntity> Interfaces.IFRCDbAzureContext.Entry<TEntity>(TEntity entity) { return base.Entry(entity); }
        #endregion
    }
}
