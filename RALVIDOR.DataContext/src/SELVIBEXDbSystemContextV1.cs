/*
 * Stores and reads typed configuration settings in the SystemConfigValues table through EF Core,
 * and can create the backing database and its tables. A setting is found by the enum key's name
 * plus a string id; the overloads without an id use string.Empty. The typed getters query the row,
 * parse its text and return null when the row is missing or cannot be parsed. Setters trim or
 * format the value, insert or update the row and save at once, and turn a null or empty value into
 * a delete. CreateDb must run before CreateDbTables, because table creation needs the database to
 * exist.
 */
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using Microsoft.EntityFrameworkCore;
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Linq;
using Microsoft.EntityFrameworkCore.Storage;
using System.Reflection;
using System.IO;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataContext.Interfaces;


namespace RALVIDOR.DataContext
{
    public class SELVIBEXDbSystemContextV1 : DbContext, IFRCDbSystemContext
    {
        static SELVIBEXDbSystemContextV1()
        {
        }

        public SELVIBEXDbSystemContextV1(DbContextOptions options) : base(options)
        {
        }

        /// <summary>
        /// Takes its options from the provider but does not dispose it; the caller keeps ownership
        /// of the provider and its lifetime.
        /// </summary>
        public SELVIBEXDbSystemContextV1(ISystemDbContextOptionsProvider optionsProvider) : this(optionsProvider.ContextOptions)
        {

        }

        /// <summary>
        /// Asks the server on every read rather than caching, so the result reflects creates or
        /// drops made elsewhere since the last check.
        /// </summary>
        public bool DbExists
        {
            get
            {
                IRelationalDatabaseCreator databaseCreator = this.Database.GetService<IRelationalDatabaseCreator>();

                return databaseCreator.Exists();
            }
        }

        /// <summary>
        /// Creates an empty database, then runs an embedded SQL script against it through this
        /// context's connection. The order matters because the script needs the new database to
        /// exist. If a step throws, the exception reaches the caller unchanged, and a database
        /// already created by the first step is left in place.
        /// </summary>
        public void CreateDb()
        {
            try
            {
                IRelationalDatabaseCreator databaseCreator = this.Database.GetService<IRelationalDatabaseCreator>();

                databaseCreator.Create();

                string retScript = string.Empty;

                // GetManifestResourceStream returns null when no resource has this exact name, and
                // the StreamReader constructor then throws ArgumentNullException, so the embedded
                // resource name must match this string.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RALVIDOR.DataContext.SqlScripts.SnapShotIsolationConfiguration.sql"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    retScript = reader.ReadToEnd();
                }

                // Sends the whole script text as a single command with no parameters.
                RelationalDatabaseFacadeExtensions.ExecuteSqlCommand(this.Database, retScript);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Generates CREATE statements from the model built in OnModelCreating and runs them. The
        /// database must already exist, so call CreateDb first.
        /// </summary>
        public void CreateDbTables(bool testCreate = false)
        {
            try
            {
                IRelationalDatabaseCreator databaseCreator = this.Database.GetService<IRelationalDatabaseCreator>();

                databaseCreator.CreateTables();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// These sets are the tables of the model; their column and key mappings come from the Map
        /// classes applied in OnModelCreating.
        /// </summary>
        public DbSet<Award> Awards { get; set; }
        public DbSet<FIRSTEvent> FIRSTEvents { get; set; }
        public DbSet<Tournament> Tournaments { get; set; }
        public DbSet<EventRegistration> EventRegistrations { get; set; }
        public DbSet<EventWeek> EventWeeks { get; set; }
        public DbSet<Team> Teams { get; set; }
        public DbSet<TeamDetail> TeamDetails { get; set; }
        public DbSet<Season> Seasons { get; set; }
        public DbSet<SystemConfigValue> SystemConfigValues { get; set; }
        public DbSet<District> Districts { get; set; }
        public DbSet<RALVIDORSystemLog> RALVIDORSystemLog { get; set; }
        public DbSet<FieldApiAuth> FieldApiAuths { get; set; }

        /// <summary>
        /// Left empty so that all provider and connection settings come from the options passed to
        /// the constructor.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
        }

        /// <summary>
        /// EF Core builds this model once per context type and caches it, so changes here take
        /// effect for new processes, not for contexts already running. The base call runs first so
        /// that the mapping classes below can refine its conventions.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            modelBuilder.ApplyConfiguration(new AwardMap());
            modelBuilder.ApplyConfiguration(new FIRSTEventMap());
            modelBuilder.ApplyConfiguration(new TournamentMap());
            modelBuilder.ApplyConfiguration(new EventRegistrationMap());
            modelBuilder.ApplyConfiguration(new EventWeekMap());
            modelBuilder.ApplyConfiguration(new TeamMap());
            modelBuilder.ApplyConfiguration(new TeamDetailMap());
            modelBuilder.ApplyConfiguration(new SeasonMap());
            modelBuilder.ApplyConfiguration(new SystemConfigValueMap());
            modelBuilder.ApplyConfiguration(new DistrictMap());
            modelBuilder.ApplyConfiguration(new RALVIDORSystemLogMap());
            modelBuilder.ApplyConfiguration(new FieldApiAuthMap());
        }

        /// <summary>
        /// Gives the enum member's declared name, which is the text stored in ConfigKey.
        /// Enum.GetName returns null for a value the enum does not define.
        /// </summary>
        private static string ConfigurationKeyToString(SystemConfigKey keyParam)
        {
            return Enum.GetName(typeof(SystemConfigKey), keyParam);
        }

        #region Public Methods
        /// <summary>
        /// Reads the row whose ConfigId is string.Empty. The id-less setter and delete overloads
        /// use the same id, so all three address the same row.
        /// </summary>
        public string GetSystemConfigValueString(SystemConfigKey keyParam)
        {
            return GetSystemConfigValueString(keyParam, string.Empty);
        }

        /// <summary>
        /// Returns the stored text exactly as saved, or null when no row matches. FirstOrDefault
        /// has no ordering, so if more than one row shared a key and id, which one is returned is
        /// not fixed.
        /// </summary>
        public string GetSystemConfigValueString(SystemConfigKey keyParam, string idParam)
        {
            string retVal = null;

            string keyString = ConfigurationKeyToString(keyParam);

            SystemConfigValue configValue = this.SystemConfigValues
                .FirstOrDefault(x => x.ConfigKey == keyString && x.ConfigId == idParam);

            if (configValue != null)
            {
                retVal = configValue.ConfigValue;
            }

            return retVal;
        }

        public void SetSystemConfigValueString(SystemConfigKey keyParam, string valueParam)
        {
            SetSystemConfigValueString(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// Stores a string with an upsert that saves at once. SaveChanges also writes any other
        /// pending changes this context is tracking, not just this row.
        /// </summary>
        public void SetSystemConfigValueString(SystemConfigKey keyParam, string idParam, string valueParam)
        {
            if (!string.IsNullOrEmpty(valueParam))
            {
                // Trimming comes before the emptiness check, so a value of only spaces, such as "
                // ", becomes empty and deletes the row, while " abc " is stored as "abc".
                valueParam = valueParam.Trim();
            }

            if (!string.IsNullOrEmpty(valueParam))
            {
                SystemConfigValue configValue = this.SystemConfigValues
                    .FirstOrDefault(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam);

                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam
                    };

                    this.SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam;
                }

                // Saves within this call, so each set is its own round trip and is visible to
                // readers as soon as it returns.
                this.SaveChanges();
            }
            else
            {
                // A null or blank value removes the setting instead of storing an empty string, so
                // a later get returns null.
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public int? GetSystemConfigValueInt32(SystemConfigKey keyParam)
        {
            return GetSystemConfigValueInt32(keyParam, string.Empty);
        }

        /// <summary>
        /// Returns null both when the row is missing and when its text is not a valid Int32; for
        /// example, "12a" and "3000000000" both give null.
        /// </summary>
        public int? GetSystemConfigValueInt32(SystemConfigKey keyParam, string idParam)
        {
            int? retVal = null;

            string keyString = ConfigurationKeyToString(keyParam);

            SystemConfigValue configValue = this.SystemConfigValues
                .FirstOrDefault(x => x.ConfigKey == keyString && x.ConfigId == idParam);

            if (configValue != null)
            {
                int longOutput;
                if (int.TryParse(configValue.ConfigValue, out longOutput))
                {
                    retVal = longOutput;
                }
            }

            return retVal;
        }

        public void SetSystemConfigValueInt32(SystemConfigKey keyParam, int? valueParam)
        {
            SetSystemConfigValueInt32(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// A value is saved as its ToString text, so 42 is stored as "42". A null value deletes the
        /// row instead.
        /// </summary>
        public void SetSystemConfigValueInt32(SystemConfigKey keyParam, string idParam, int? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue configValue = this.SystemConfigValues
                    .FirstOrDefault(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam);

                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };

                    this.SystemConfigValues.Add(configValue);
                }
                else
                {
                    // This branch is reached only when valueParam has a value, so .Value is safe
                    // here; it gives the same text as the nullable ToString used on insert.
                    configValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public short? GetSystemConfigValueInt16(SystemConfigKey keyParam)
        {
            return GetSystemConfigValueInt16(keyParam, string.Empty);
        }

        /// <summary>
        /// short.TryParse fails outside -32768 to 32767, so a stored "40000" gives null rather than
        /// an error.
        /// </summary>
        public short? GetSystemConfigValueInt16(SystemConfigKey keyParam, string idParam)
        {
            short? retVal = null;

            string keyString = ConfigurationKeyToString(keyParam);

            SystemConfigValue configValue = this.SystemConfigValues
                .FirstOrDefault(x => x.ConfigKey == keyString && x.ConfigId == idParam);

            if (configValue != null)
            {
                short shortOutput;
                if (short.TryParse(configValue.ConfigValue, out shortOutput))
                {
                    retVal = shortOutput;
                }
            }

            return retVal;
        }

        public void SetSystemConfigValueInt16(SystemConfigKey keyParam, short? valueParam)
        {
            SetSystemConfigValueInt16(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// Works the same way as the Int32 setter, but the Int16 parameter type keeps stored values
        /// inside the range the Int16 getter can read back.
        /// </summary>
        public void SetSystemConfigValueInt16(SystemConfigKey keyParam, string idParam, short? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue configValue = this.SystemConfigValues
                    .FirstOrDefault(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam);

                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };

                    this.SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public uint? GetSystemConfigValueUInt32(SystemConfigKey keyParam)
        {
            return GetSystemConfigValueUInt32(keyParam, string.Empty);
        }

        /// <summary>
        /// uint.TryParse rejects negative text, so a stored "-1" gives null; the accepted range is
        /// 0 to 4294967295.
        /// </summary>
        public uint? GetSystemConfigValueUInt32(SystemConfigKey keyParam, string idParam)
        {
            uint? retVal = null;

            string keyString = ConfigurationKeyToString(keyParam);

            SystemConfigValue configValue = this.SystemConfigValues
                .FirstOrDefault(x => x.ConfigKey == keyString && x.ConfigId == idParam);

            if (configValue != null)
            {
                uint longOutput;
                if (uint.TryParse(configValue.ConfigValue, out longOutput))
                {
                    retVal = longOutput;
                }
            }

            return retVal;
        }

        public void SetSystemConfigValueUInt32(SystemConfigKey keyParam, uint? valueParam)
        {
            SetSystemConfigValueUInt32(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// Stores the unsigned value as decimal text; null deletes the row instead of storing
        /// anything.
        /// </summary>
        public void SetSystemConfigValueUInt32(SystemConfigKey keyParam, string idParam, uint? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue configValue = this.SystemConfigValues
                    .FirstOrDefault(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam);

                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };

                    this.SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public ushort? GetSystemConfigValueUInt16(SystemConfigKey keyParam)
        {
            return GetSystemConfigValueUInt16(keyParam, string.Empty);
        }

        /// <summary>
        /// ushort.TryParse accepts only 0 to 65535, so a stored "70000" or "-5" gives null.
        /// </summary>
        public ushort? GetSystemConfigValueUInt16(SystemConfigKey keyParam, string idParam)
        {
            ushort? retVal = null;

            string keyString = ConfigurationKeyToString(keyParam);

            SystemConfigValue configValue = this.SystemConfigValues
                .FirstOrDefault(x => x.ConfigKey == keyString && x.ConfigId == idParam);

            if (configValue != null)
            {
                ushort shortOutput;
                if (ushort.TryParse(configValue.ConfigValue, out shortOutput))
                {
                    retVal = shortOutput;
                }
            }

            return retVal;
        }

        public void SetSystemConfigValueUInt16(SystemConfigKey keyParam, ushort? valueParam)
        {
            SetSystemConfigValueUInt16(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// Works the same way as the other typed setters; the text it writes always falls inside
        /// the UInt16 getter's parse range.
        /// </summary>
        public void SetSystemConfigValueUInt16(SystemConfigKey keyParam, string idParam, ushort? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue configValue = this.SystemConfigValues
                    .FirstOrDefault(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam);

                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };

                    this.SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public bool? GetSystemConfigValueBoolean(SystemConfigKey keyParam)
        {
            return GetSystemConfigValueBoolean(keyParam, string.Empty);
        }

        /// <summary>
        /// bool.TryParse ignores case and accepts only the words "true" and "false", so "True"
        /// parses, while "1" or "yes" gives null.
        /// </summary>
        public bool? GetSystemConfigValueBoolean(SystemConfigKey keyParam, string idParam)
        {
            bool? retVal = null;

            string keyString = ConfigurationKeyToString(keyParam);

            SystemConfigValue configValue = this.SystemConfigValues
                .FirstOrDefault(x => x.ConfigKey == keyString && x.ConfigId == idParam);

            if (configValue != null)
            {
                bool boolValue;
                if (bool.TryParse(configValue.ConfigValue, out boolValue))
                {
                    retVal = boolValue;
                }
            }

            return retVal;
        }

        public void SetSystemConfigValueBoolean(SystemConfigKey keyParam, bool? valueParam)
        {
            SetSystemConfigValueBoolean(keyParam, string.Empty, valueParam);
        }

        /// <summary>
        /// bool.ToString writes "True" or "False", which the Boolean getter parses back. Null
        /// deletes the row.
        /// </summary>
        public void SetSystemConfigValueBoolean(SystemConfigKey keyParam, string idParam, bool? valueParam)
        {
            if (valueParam != null)
            {
                SystemConfigValue configValue = this.SystemConfigValues
                    .FirstOrDefault(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam);

                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };

                    this.SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam.Value.ToString();
                }

                this.SaveChanges();
            }
            else
            {
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }

        public void DeleteSystemConfigValue(SystemConfigKey keyParam)
        {
            DeleteSystemConfigValue(keyParam, string.Empty);
        }

        /// <summary>
        /// Uses SingleOrDefault, so unlike the getters it throws InvalidOperationException if two
        /// rows share the key and id. When no row matches, nothing is removed and nothing is saved.
        /// </summary>
        public void DeleteSystemConfigValue(SystemConfigKey keyParam, string idParam)
        {
            SystemConfigValue configValue = this.SystemConfigValues
                .SingleOrDefault(x => x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam);

            if (configValue != null)
            {
                // Remove only marks the tracked row as deleted; the SaveChanges call after it is
                // what issues the DELETE.
                this.SystemConfigValues.Remove(configValue);
                this.SaveChanges();
            }
        }
        #endregion
    }
}
