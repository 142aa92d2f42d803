using Microsoft.Extensions.Logging;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure.Services;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Xunit;

namespace RALVIDOR.Shell.Tests
{
    public class BackupTests
    {
        /// <summary>
        /// RALVIDOR.Infrastructure's backup service on the settings' backup folders (as the Settings
        /// screen's backup tab sets them) and the active event's database: the background jobs' work,
        /// which the public calls start after showing the status in the WPF status bar. Four
        /// incremental backups found on the USB folder at start make the next job a full backup, which
        /// clears them; the next is incremental again. Each is written to the hard-disk folder (a pg_dump for SQL Server's
        /// BACKUP DATABASE) and copied to the USB folder.
        /// </summary>
        [Fact]
        public void BackupJobsWriteEventAndSystemBackupsToBothFolders()
        {
            string root = Path.Combine(Path.GetTempPath(), "ralvidor_backup_" + Guid.NewGuid().ToString("N"));
            string hdd = Path.Combine(root, "hdd"), usb = Path.Combine(root, "usb");
            try
            {
                using (var env = new Env("BACKUP"))
                {
                    env.Event();
                    var settings = env.Get<ISettingsWithNotifyDataService>();
                    settings.HDDDatabaseBackupDirectory = hdd;
                    settings.USBDatabaseBackupDirectory = usb;
                    Directory.CreateDirectory(usb);
                    for (int i = 0; i < 4; i++) File.WriteAllText(Path.Combine(usb, "RALVIDOR_INCR_OLD_" + i + ".bak"), "");

                    // The constructor's one step after its check of the USB folder, the count of incremental
                    // backups on the USB folder, is done as it would where that check throws (Mono).
                    var backup = NewBackupService(env, settings);
                    if (Environment.GetFolderPath(Environment.SpecialFolder.System) == "")
                    {
                        typeof(BackupService).GetField("countOfIncrementalBackups", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(backup, Env.Call(backup, "countCurrentIncrementalBackups"));
                    }
                    string[] Files(string dir) => Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f).ToArray();

                    Env.Call(backup, "incrementalBackupEventLocal_doWork", null, null);
                    string full = Assert.Single(Files(hdd));
                    Assert.StartsWith("RALVIDOR_FULL_BACKUP_" + DateTime.Now.Year + "_", full);
                    Assert.Equal(new[] { full }, Files(usb));
                    Assert.Equal("PGDMP", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(usb, full)), 0, 5));

                    Env.Call(backup, "incrementalBackupEventLocal_doWork", null, null);
                    Assert.Equal(2, Files(hdd).Length);
                    Assert.Equal(Files(hdd), Files(usb));
                    Assert.StartsWith("RALVIDOR_INCR_BACKUP_", Files(usb)[1]);

                    Env.Call(backup, "fullBackupSystemLocal_doWork", null, null);
                    Assert.Equal(Files(hdd), Files(usb));
                    Assert.Contains(Files(usb), f => f.StartsWith("RALVIDOR_FULL_SYSTEM_") && new FileInfo(Path.Combine(usb, f)).Length > 0);
                }
            }
            finally
            {
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// The Settings screen's forced full event backup (FullBackupEventLocal's job) with no USB
        /// folder set and no active event to back up: the job fails, so its completion handler
        /// reports the failure instead of a full backup performed.
        /// </summary>
        [Fact]
        public void FullEventBackupThatFailsReportsTheFailure()
        {
            string hdd = Path.Combine(Path.GetTempPath(), "ralvidor_backup_" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var env = new Env("BACKUPFAIL"))
                {
                    var settings = env.Get<ISettingsWithNotifyDataService>();
                    settings.HDDDatabaseBackupDirectory = hdd;
                    settings.USBDatabaseBackupDirectory = "";

                    var backup = NewBackupService(env, settings);
                    Assert.Throws<TargetInvocationException>(() => Env.Call(backup, "fullBackupEventLocal_doWork", null, null));
                    Assert.Empty(Directory.GetFiles(hdd));
                }
            }
            finally
            {
                if (Directory.Exists(hdd)) Directory.Delete(hdd, true);
            }
        }

        /// <summary>
        /// The constructor as the Event Manager's container runs it. Mono on Linux has no system
        /// folder (SpecialFolder.System is ""), so its check of the USB folder against the system drive
        /// (isRestrictedBackupLocation: Path.GetPathRoot("")) throws there; on Windows it passes.
        /// </summary>
        private static BackupService NewBackupService(Env env, ISettingsWithNotifyDataService settings)
        {
            var backup = (BackupService)FormatterServices.GetUninitializedObject(typeof(BackupService));
            try
            {
                typeof(BackupService).GetConstructors()[0].Invoke(backup, new object[] {
                    settings, env.Get<Func<FieldTypes, Uri, ISystemBaseDataService>>(), env.Get<Func<FieldTypes, Uri, IMatchDataService>>(),
                    env.Get<IInfrastructureHubClient>(), null, null, env.Get<ILogger<BackupService>>() });
            }
            catch (TargetInvocationException e) when (Environment.GetFolderPath(Environment.SpecialFolder.System) == "")
            {
                Assert.Contains("isRestrictedBackupLocation", e.InnerException.StackTrace);
            }
            return backup;
        }
    }
}
