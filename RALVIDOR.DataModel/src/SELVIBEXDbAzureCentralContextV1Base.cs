/*
 * Gives an Entity Framework context over a central SQL database whose SystemConfigValues table
 * acts as a key/value store, rows being identified by an enum key name plus a string id that
 * defaults to empty. Each Get overload finds the first matching row and parses its text into the
 * requested type, returning null when the row is absent or unparseable. Each Set overload writes
 * the value as text, adding or updating the row and saving at once, while a null (or, for strings,
 * blank) value routes to DeleteSystemConfigValue instead. The attribute on the class makes every
 * instance use the execution strategy chosen by RALVIDORCloudDbConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using RALVIDOR.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using System.Configuration;
namespace RALVIDOR.DataModel
{
    [DbConfigurationType(typeof(RALVIDORCloudDbConfiguration))]
    public class SELVIBEXDbAzureCentralContextV1Base : DbContext
    {
        /// <summary>
        /// Passing null as the initializer stops Entity Framework from creating or checking the
        /// database when this context type is first used, so the schema must already exist.
        /// </summary>
        static SELVIBEXDbAzureCentralContextV1Base() { Database.SetInitializer<SELVIBEXDbAzureCentralContextV1Base>(null); }

        /// <summary>
        /// Reads the named connection string from the application configuration; if no entry with
        /// that name exists, the indexer yields null and this line throws NullReferenceException.
        /// </summary>
        public SELVIBEXDbAzureCentralContextV1Base() : base(ConfigurationManager.ConnectionStrings["SELVIBEXDbAzureCentralContext"].ConnectionString) { }

        /// <summary>
        /// connectionParam goes straight to DbContext, which accepts either a full connection
        /// string or a name=... reference to a configured one.
        /// </summary>
        public SELVIBEXDbAzureCentralContextV1Base(string connectionParam) : base(connectionParam) { }

        /// <summary>
        /// With contextOwnsConnection false the caller keeps responsibility for disposing
        /// existingConnection after the context is disposed.
        /// </summary>
        public SELVIBEXDbAzureCentralContextV1Base(DbConnection existingConnection, bool contextOwnsConnection) : base(existingConnection, contextOwnsConnection) { }

        #region All models
        public DbSet<SystemConfigValue> SystemConfigValues { get; set; }
        public DbSet<ExtApiAuth> ExtApiAuths { get; set; }
        public DbSet<SyncServiceAuth> SyncServiceAuths { get; set; }
        public DbSet<UserTokenCache> UserTokenCacheList { get; set; }
        #endregion

        /// <summary>
        /// Entity Framework runs this once per context type when the model is first built and
        /// caches the result, so the configuration here is shared by all instances.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // With these conventions removed, required one-to-many relationships get no cascade
            // delete, and table names follow the entity class names rather than plural forms
            // unless a map sets them.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            // The maps supply table and column configuration for these three entities; the
            // UserTokenCacheList set has no map here and is shaped by the remaining conventions.
            modelBuilder.Configurations.Add(new SystemConfigValueMap());
            modelBuilder.Configurations.Add(new ExtApiAuthMap());
            modelBuilder.Configurations.Add(new SyncServiceAuthMap());
        }

        /// <summary>
        /// For a declared member this is the same text keyParam.ToString() yields, which the Set
        /// and Delete methods use, so reads and writes address the same ConfigKey.
        /// </summary>
        private static string ConfigurationKeyToString(SystemConfigKeyAzure keyParam)
        {
            return Enum.GetName(typeof(SystemConfigKeyAzure), keyParam);
        }

        public string GetSystemConfigValueString(SystemConfigKeyAzure keyParam)
        {
            // An empty id denotes the unscoped entry for a key; all single-argument overloads in
            // this class use it.
            return GetSystemConfigValueString(keyParam, string.Empty);
        }
        public string GetSystemConfigValueString(SystemConfigKeyAzure keyParam, string idParam)
        {
            string retVal = null;
            // Computed before the query so the comparison is against a captured string rather than
            // a method call inside the expression tree.
            string keyString = ConfigurationKeyToString(keyParam);
            // FirstOrDefault tolerates several rows with the same key and id, returning one of
            // them without an ordering, whereas DeleteSystemConfigValue uses SingleOrDefault and
            // throws InvalidOperationException on such duplicates.
            var configValue = (from x in SystemConfigValues where x.ConfigKey == keyString && x.ConfigId == idParam select x).FirstOrDefault();
            if (configValue != null)
            {
                retVal = configValue.ConfigValue;
            }
            return retVal;
        }
        public void SetSystemConfigValueString(SystemConfigKeyAzure keyParam, string valueParam)
        {
            SetSystemConfigValueString(keyParam, string.Empty, valueParam);
        }
        public void SetSystemConfigValueString(SystemConfigKeyAzure keyParam, string idParam, string valueParam)
        {
            // Trimming first means surrounding whitespace is never stored: "  abc " is saved as
            // "abc", while null, "" or "   " all end up in the delete branch.
            valueParam = valueParam?.Trim();
            if (!string.IsNullOrEmpty(valueParam))
            {
                var configValue = (from x in SystemConfigValues where x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam select x).FirstOrDefault();
                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam
                    };
                    SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam;
                }
                // SaveChanges persists every pending change tracked by this context, not only this
                // row, so callers with unsaved edits on the same instance will have them written
                // too.
                SaveChanges();
            }
            else
            {
                // Deletion is a no-op when no row exists, so clearing an absent value does not
                // reach SaveChanges.
                DeleteSystemConfigValue(keyParam, idParam);
            }
        }
        public int? GetSystemConfigValueInt32(SystemConfigKeyAzure keyParam)
        {
            return GetSystemConfigValueInt32(keyParam, string.Empty);
        }
        public int? GetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, string idParam)
        {
            int? retVal = null;
            string keyString = ConfigurationKeyToString(keyParam);
            var configValue = (from x in SystemConfigValues where x.ConfigKey == keyString && x.ConfigId == idParam select x).FirstOrDefault();
            // A row whose text is not a valid Int32 yields null, so callers cannot tell a
            // malformed value from a missing one; e.g. "12a" returns null.
            if (configValue != null && int.TryParse(configValue.ConfigValue, out int outVal))
            {
                retVal = outVal;
            }
            return retVal;
        }
        public void SetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, int? valueParam)
        {
            SetSystemConfigValueInt32(keyParam, string.Empty, valueParam);
        }
        public void SetSystemConfigValueInt32(SystemConfigKeyAzure keyParam, string idParam, int? valueParam)
        {
            // A null value means remove the entry rather than store an empty string.
            if (valueParam != null)
            {
                var configValue = (from x in SystemConfigValues where x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam select x).FirstOrDefault();
                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };
                    SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam.Value.ToString();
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
        public short? GetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, string idParam)
        {
            short? retVal = null;
            string keyString = ConfigurationKeyToString(keyParam);
            var configValue = (from x in SystemConfigValues where x.ConfigKey == keyString && x.ConfigId == idParam select x).FirstOrDefault();
            // Parsing is range-checked: a stored "70000" exceeds short.MaxValue (32767), so
            // TryParse fails and null is returned even though the row exists.
            if (configValue != null && short.TryParse(configValue.ConfigValue, out short outVal))
            {
                retVal = outVal;
            }
            return retVal;
        }
        public void SetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, short? valueParam)
        {
            SetSystemConfigValueInt16(keyParam, string.Empty, valueParam);
        }
        public void SetSystemConfigValueInt16(SystemConfigKeyAzure keyParam, string idParam, short? valueParam)
        {
            if (valueParam != null)
            {
                var configValue = (from x in SystemConfigValues where x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam select x).FirstOrDefault();
                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };
                    SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam.Value.ToString();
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
        public uint? GetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, string idParam)
        {
            uint? retVal = null;
            string keyString = ConfigurationKeyToString(keyParam);
            var configValue = (from x in SystemConfigValues where x.ConfigKey == keyString && x.ConfigId == idParam select x).FirstOrDefault();
            // Negative text such as "-1" fails uint.TryParse and yields null.
            if (configValue != null && uint.TryParse(configValue.ConfigValue, out uint outVal))
            {
                retVal = outVal;
            }
            return retVal;
        }
        public void SetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, uint? valueParam)
        {
            SetSystemConfigValueUInt32(keyParam, string.Empty, valueParam);
        }
        public void SetSystemConfigValueUInt32(SystemConfigKeyAzure keyParam, string idParam, uint? valueParam)
        {
            if (valueParam != null)
            {
                var configValue = (from x in SystemConfigValues where x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam select x).FirstOrDefault();
                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };
                    SystemConfigValues.Add(configValue);
                }
                else
                {
                    // Overwrites the tracked entity in place; the change is written only by the
                    // SaveChanges below.
                    configValue.ConfigValue = valueParam.Value.ToString();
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
        public ushort? GetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, string idParam)
        {
            ushort? retVal = null;
            string keyString = ConfigurationKeyToString(keyParam);
            var configValue = (from x in SystemConfigValues where x.ConfigKey == keyString && x.ConfigId == idParam select x).FirstOrDefault();
            // ushort accepts 0 to 65535; "65536" or "-1" give null.
            if (configValue != null && ushort.TryParse(configValue.ConfigValue, out ushort outVal))
            {
                retVal = outVal;
            }
            return retVal;
        }
        public void SetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, ushort? valueParam)
        {
            SetSystemConfigValueUInt16(keyParam, string.Empty, valueParam);
        }
        public void SetSystemConfigValueUInt16(SystemConfigKeyAzure keyParam, string idParam, ushort? valueParam)
        {
            if (valueParam != null)
            {
                var configValue = (from x in SystemConfigValues where x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam select x).FirstOrDefault();
                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };
                    SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam.Value.ToString();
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
        public bool? GetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, string idParam)
        {
            bool? retVal = null;
            string keyString = ConfigurationKeyToString(keyParam);
            var configValue = (from x in SystemConfigValues where x.ConfigKey == keyString && x.ConfigId == idParam select x).FirstOrDefault();
            // bool.TryParse ignores case and surrounding whitespace, so "true", "TRUE" and "True"
            // all read as true; the setter writes "True" or "False".
            if (configValue != null && bool.TryParse(configValue.ConfigValue, out bool outVal))
            {
                retVal = outVal;
            }
            return retVal;
        }
        public void SetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, bool? valueParam)
        {
            SetSystemConfigValueBoolean(keyParam, string.Empty, valueParam);
        }
        public void SetSystemConfigValueBoolean(SystemConfigKeyAzure keyParam, string idParam, bool? valueParam)
        {
            if (valueParam != null)
            {
                var configValue = (from x in SystemConfigValues where x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam select x).FirstOrDefault();
                if (configValue == null)
                {
                    configValue = new SystemConfigValue
                    {
                        ConfigKey = keyParam.ToString(),
                        ConfigId = idParam,
                        ConfigValue = valueParam.ToString()
                    };
                    SystemConfigValues.Add(configValue);
                }
                else
                {
                    configValue.ConfigValue = valueParam.Value.ToString();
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
        public void DeleteSystemConfigValue(SystemConfigKeyAzure keyParam, string idParam)
        {
            // Matches on the exact id, so deleting with the default empty id leaves any rows
            // stored under other ids for the same key.
            var configValue = (from x in SystemConfigValues where x.ConfigKey == keyParam.ToString() && x.ConfigId == idParam select x).SingleOrDefault();
            if (configValue != null)
            {
                SystemConfigValues.Remove(configValue);
                // Saved only when a row was found and removed; like the setters, this also flushes
                // any other pending changes on the context.
                SaveChanges();
            }
        }
    }
}
