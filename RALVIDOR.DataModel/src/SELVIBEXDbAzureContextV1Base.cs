/*
 * Entity Framework 6 context that maps twenty-seven entity sets, each with its own mapping class,
 * and stores typed settings as text rows in SystemConfigValues. Each setting is addressed by an
 * enum member name plus an id string. The typed Get methods look up one row and parse its text,
 * returning null when the row is missing or the text does not parse. The Set methods insert or
 * update that row and save at once; a null value, or a blank one for strings, goes to
 * DeleteSystemConfigValue instead. Each overload without an id forwards an empty id, so those
 * settings are read back only by overloads that also pass an empty id.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;

namespace RALVIDOR.DataModel
{
    /// <summary>
    /// EF resolves the DbConfiguration from this attribute; every context deriving from this base
    /// shares RALVIDORCloudDbConfiguration, and a second, different configuration in the same AppDomain
    /// is rejected by EF.
    /// </summary>
    [DbConfigurationType(typeof(RALVIDORCloudDbConfiguration))]
    public class SELVIBEXDbAzureContextV1Base : DbContext
    {
        /// <summary>
        /// Reads the "SELVIBEXDbAzureContext" connection string from the application config; a
        /// missing entry throws a NullReferenceException here, before the base constructor runs.
        /// Lazy loading keeps the EF default in this constructor.
        /// </summary>
        public SELVIBEXDbAzureContextV1Base()
            : base(System.Configuration.ConfigurationManager.ConnectionStrings["SELVIBEXDbAzureContext"].ConnectionString)
        {
            
        }

        /// <summary>
        /// Only this constructor turns lazy loading off, so navigation properties on entities
        /// loaded through it stay unloaded unless a query includes them. The other two constructors
        /// keep the EF default.
        /// </summary>
        public SELVIBEXDbAzureContextV1Base(string connectionParam)
            : base(connectionParam)
        {
            Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// Wraps a connection the caller already holds. When contextOwnsConnection is true,
        /// disposing the context also disposes that connection; when false, the caller must dispose
        /// it. Lazy loading keeps the EF default here.
        /// </summary>
        public SELVIBEXDbAzureContextV1Base(System.Data.Common.DbConnection existingConnection, bool contextOwnsConnection)
            : base(existingConnection, contextOwnsConnection)
        {

        }

        /// <summary>
        /// Each of these sets has a matching mapping class added in OnModelCreating. A set added
        /// without registering its map is configured by EF conventions only, minus the two
        /// conventions removed there.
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
        public DbSet<ScheduleParameterCycleAzure> ScheduleParameterCycles { get; set; }
        /// <summary>
        /// Backing table for the typed Get/Set/Delete helpers below. Each setting is one row:
        /// ConfigKey holds an enum member name, ConfigId narrows it (empty string for the overloads
        /// without an id), and ConfigValue holds the value as text.
        /// </summary>
        public DbSet<SystemConfigValue> SystemConfigValues { get; set; }
        public DbSet<RegionAzure> Regions { get; set; }
        public DbSet<FieldApiAuth> FieldApiAuths { get; set; }
        public DbSet<RALVIDORSystemLog> RALVIDORSystemLog { get; set; }
        public DbSet<DistrictRankingAzure> DistrictRankings { get; set; }
        public DbSet<ResourceAzure> Resources { get; set; }
        public DbSet<ResourceAssignmentAzure> ResourceAssignments { get; set; }

        /// <summary>
        /// EF runs this once per context type and caches the built model for the AppDomain, so
        /// changes here apply only to contexts created in a new AppDomain.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // With this convention removed, required one-to-many relationships do not cascade on
            // delete. Deleting a principal that still has dependents is then rejected unless the
            // dependents go first or a map turns cascading back on.
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
            // Table names stay singular, following the entity class. For example, TeamAzure maps
            // to a TeamAzure table rather than TeamAzures, unless its map sets another name.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            modelBuilder.Configurations.Add(new AllianceAzureMap());
            modelBuilder.Configurations.Add(new AwardAzureMap());
            modelBuilder.Configurations.Add(new AwardAssignmentAzureMap());
            modelBuilder.Configurations.Add(new FIRSTEventAzureMap());
            modelBuilder.Configurations.Add(new EventNoteAzureMap());
            modelBuilder.Configurations.Add(new EventRegistrationAzureMap());
            modelBuilder.Configurations.Add(new EventParticipantAzureMap());
            modelBuilder.Configurations.Add(new TournamentAzureMap());
            modelBuilder.Configurations.Add(new MatchAzureMap());
            modelBuilder.Configurations.Add(new MatchStationStatusAzureMap());
            modelBuilder.Configurations.Add(new MatchStationLogAzureMap());
            modelBuilder.Configurations.Add(new ScheduleDetailAzureMap());
            modelBuilder.Configurations.Add(new ScheduleStationAzureMap());
            modelBuilder.Configurations.Add(new TeamAzureMap());
            modelBuilder.Configurations.Add(new TeamRankingAzureMap());
            modelBuilder.Configurations.Add(new SeasonAzureMap());
            modelBuilder.Configurations.Add(new ScheduleParameterAzureMap());
            modelBuilder.Configurations.Add(new ScheduleParameterDayAzureMap());
            modelBuilder.Configurations.Add(new ScheduleParameterBreakAzureMap());
            modelBuilder.Configurations.Add(new ScheduleParameterCycleAzureMap());
            modelBuilder.Configurations.Add(new SystemConfigValueMap());
            modelBuilder.Configurations.Add(new RegionAzureMap());
            modelBuilder.Configurations.Add(new FieldApiAuthMap());
            modelBuilder.Configurations.Add(new RALVIDORSystemLogMap());
            modelBuilder.Configurations.Add(new DistrictRankingAzureMap());
            modelBuilder.Configurations.Add(new ResourceAzureMap());
            modelBuilder.Configurations.Add(new ResourceAssignmentAzureMap());
        }

        /// <summary>
        /// Enum.GetName returns the member's name, so a member named X gives "X". For a value that
        /// is not a defined member it returns null.
        /// </summary>
        private static string ConfigurationKeyToString(SystemConfigKeyAzure keyParam)
        {
            return System.Enum.GetName(typeof(SystemConfigKeyAzure), keyParam);
        }

        /// <summary>
        /// Reads the setting stored with an empty ConfigId, which is what every Set overload
        /// without an id writes.
        /// </summary>
        public string GetSystemConfigValueString(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueString(keyParam, string.Empty);
        }

        /// <summary>
        /// Returns the stored text as-is, already trimmed by the string setter, or null when no row
        /// matches. If several rows share the key and id, FirstOrDefault returns one of them, with
        /// no ordering applied.
        /// </summary>
        public string GetSystemConfigValueString(SystemConfigKeyAzure keyParam, string idParam)
        {
            string retValue = null;
            string keyString = ConfigurationKeyToString(keyParam);
            // A LINQ query on the DbSet runs against the database on every call, so a row added to
            // SystemConfigValues but not yet saved is not found here.
            SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyString && x.ConfigId == idParam).FirstOrDefault();

            if (systemConfigValue != null)
            {
                retValue = systemConfigValue.ConfigValue;
            }

            return retValue;
        }

        public void SetSystemConfigValueString(SystemConfigKeyAzure keyParam, string valueParam)
        {
            SetSystemConfigValueString(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// A null, empty or whitespace-only value deletes the row instead of storing it; otherwise
        /// the trimmed text is inserted or overwritten. For example, "  42 " is stored as "42", and
        /// "   " removes the setting.
        /// </summary>
        public void SetSystemConfigValueString(SystemConfigKeyAzure keyParam, string idParam, string valueParam)
        {
            //Trim value to remove whitespaces
            valueParam = valueParam?.Trim();
            //Ignore empty values and remove them from the database 
            if (!string.IsNullOrEmpty(valueParam))
            {
                // The key is built with Enum.ToString here rather than ConfigurationKeyToString.
                // Both give the member name for a defined enum value, so reads and writes address
                // the same row.
                SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (systemConfigValue == null)
                {
                    systemConfigValue = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam };
                    this.SystemConfigValues.Add(systemConfigValue);
                }
                else
                {
                    systemConfigValue.ConfigValue = valueParam;
                }
                // SaveChanges persists every pending change this context tracks, not only this
                // setting. A caller holding unsaved edits on the same context has them written
                // here too, and the same holds for every setter below.
                this.SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public int? GetSystemConfigValueInt32(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueInt32(keyParam, string.Empty);
        }

        /// <summary>
        /// Returns null both when no row exists and when the text is not a valid Int32. "abc" and
        /// "3000000000" (above Int32.MaxValue) both give null, while " 7 " gives 7 because
        /// int.TryParse allows surrounding whitespace.
        /// </summary>
        public int? GetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, string idParam)
        {
            int? retValue = null;
            string keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyString && x.ConfigId == idParam).FirstOrDefault();
            int temp = 0;
            if ((systemConfigValue != null) && (int.TryParse(systemConfigValue.ConfigValue, out temp)))
            {
                retValue = temp;
            }

            return retValue;
        }

        public void SetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, int? valueParam)
        {
            SetSystemConfigValueInt32(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// Null deletes the row; any other value is written as its decimal text and saved at once.
        /// Insert uses the Nullable's ToString and update uses Value.ToString, and both yield the
        /// same text for a non-null value.
        /// </summary>
        public void SetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, string idParam, int? valueParam)
        {
            if (valueParam.HasValue)
            {
                SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (systemConfigValue == null)
                {
                    systemConfigValue = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    this.SystemConfigValues.Add(systemConfigValue);
                }
                else
                {
                    systemConfigValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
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
        /// Same lookup as the Int32 getter but parsed as Int16. A stored "40000" reads back as null
        /// here, while GetSystemConfigValueInt32 returns 40000.
        /// </summary>
        public short? GetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, string idParam)
        {
            short? retValue = null;
            string keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyString && x.ConfigId == idParam).FirstOrDefault();
            short temp = 0;
            if ((systemConfigValue != null) && (short.TryParse(systemConfigValue.ConfigValue, out temp)))
            {
                retValue = temp;
            }

            return retValue;
        }

        public void SetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, short? valueParam)
        {
            SetSystemConfigValueInt16(keyParam, string.Empty, valueParam);
        }

        public void SetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, string idParam, short? valueParam)
        {
            if (valueParam.HasValue)
            {
                SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (systemConfigValue == null)
                {
                    systemConfigValue = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    this.SystemConfigValues.Add(systemConfigValue);
                }
                else
                {
                    systemConfigValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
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
        /// Unsigned parse: a stored negative such as "-1" fails uint.TryParse and reads back as
        /// null.
        /// </summary>
        public uint? GetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, string idParam)
        {
            uint? retValue = null;
            string keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyString && x.ConfigId == idParam).FirstOrDefault();
            uint temp = 0;
            if ((systemConfigValue != null) && (uint.TryParse(systemConfigValue.ConfigValue, out temp)))
            {
                retValue = temp;
            }

            return retValue;
        }

        public void SetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, uint? valueParam)
        {
            SetSystemConfigValueUInt32(keyParam, string.Empty, valueParam);
        }

        public void SetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, string idParam, uint? valueParam)
        {
            if (valueParam.HasValue)
            {
                SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (systemConfigValue == null)
                {
                    systemConfigValue = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    this.SystemConfigValues.Add(systemConfigValue);
                }
                else
                {
                    systemConfigValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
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
        /// Since ushort covers 0 to 65535, a stored "70000" or "-1" reads back as null.
        /// </summary>
        public ushort? GetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, string idParam)
        {
            ushort? retValue = null;
            string keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyString && x.ConfigId == idParam).FirstOrDefault();
            ushort temp = 0;
            if ((systemConfigValue != null) && (ushort.TryParse(systemConfigValue.ConfigValue, out temp)))
            {
                retValue = temp;
            }

            return retValue;
        }

        public void SetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, ushort? valueParam)
        {
            SetSystemConfigValueUInt16(keyParam, string.Empty, valueParam);
        }

        public void SetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, string idParam, ushort? valueParam)
        {
            if (valueParam.HasValue)
            {
                SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (systemConfigValue == null)
                {
                    systemConfigValue = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    this.SystemConfigValues.Add(systemConfigValue);
                }
                else
                {
                    systemConfigValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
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
        /// bool.TryParse accepts only "True" or "False", in any letter case and with optional
        /// surrounding whitespace. A stored "1" or "yes" reads back as null.
        /// </summary>
        public bool? GetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, string idParam)
        {
            bool? retValue = null;
            string keyString = ConfigurationKeyToString(keyParam);
            SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyString && x.ConfigId == idParam).FirstOrDefault();
            bool temp = false;
            if ((systemConfigValue != null) && (bool.TryParse(systemConfigValue.ConfigValue, out temp)))
            {
                retValue = temp;
            }

            return retValue;
        }

        public void SetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, bool? valueParam)
        {
            SetSystemConfigValueBoolean(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// bool's ToString writes "True" or "False", which the Boolean getter parses back.
        /// </summary>
        public void SetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, string idParam, bool? valueParam)
        {
            if (valueParam.HasValue)
            {
                SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).FirstOrDefault();
                if (systemConfigValue == null)
                {
                    systemConfigValue = new SystemConfigValue() { ConfigKey = keyParam.ToString(), ConfigId = idParam, ConfigValue = valueParam.ToString() };
                    this.SystemConfigValues.Add(systemConfigValue);
                }
                else
                {
                    systemConfigValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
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
        /// Removes the matching row and saves only when one exists; a missing setting is a no-op
        /// with no SaveChanges call. SingleOrDefault throws InvalidOperationException if two rows
        /// share the key and id.
        /// </summary>
        public void DeleteSystemConfigValue(SystemConfigKeyAzure keyParam, string idParam)
        {
            SystemConfigValue systemConfigValue = SystemConfigValues.Where(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam).SingleOrDefault();
            if (systemConfigValue != null)
            {
                this.SystemConfigValues.Remove(systemConfigValue);
                this.SaveChanges();
            }
        }

    }
}
