using Microsoft.EntityFrameworkCore;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataContext;
using RALVIDOR.DataModel.TablesV1;
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVIDOR.Data.Tests
{
    /// <summary>
    /// The contexts on PostgreSQL through UseSqlServer, in a database of their own: the system
    /// database is created afresh once per run, each event in its own schema.
    /// </summary>
    public static class Db
    {
        public const string Server = "Data Source=127.0.0.1;User ID=ralvidor;Password=ralvidor;PostgreSQL Database=ralvidor_test;";
        private static readonly object gate = new object();
        private static bool ready;
        public static readonly Guid SeasonId = Guid.NewGuid();

        public static DbContextOptions Options(string catalog)
            => new DbContextOptionsBuilder().UseSqlServer(Server + "Initial Catalog=" + catalog).Options;

        public static SELVIBEXDbSystemContextV1 NewSystem() => new SELVIBEXDbSystemContextV1(Options("SELVIBEX_Prod_2022_V1_System"));

        public static SELVIBEXDbEventContextV1 NewEvent(string code) => new SELVIBEXDbEventContextV1(Options("SELVIBEX_Evt_" + code));

        /// <summary>A fresh system database with its tables and the active season, made once per run.</summary>
        public static SELVIBEXDbSystemContextV1 System()
        {
            lock (gate)
            {
                if (!ready)
                {
                    using (var context = NewSystem())
                    {
                        context.Database.EnsureDeleted();
                        context.CreateDb();
                        context.CreateDbTables();
                        context.Seasons.Add(new Season { RALVIDORSeasonId = SeasonId, Program = ProgramType.ProgramSELVIBEX, SeasonName = "2022", Year = 2022, IsActive = true });
                        context.SaveChanges();
                    }
                    ready = true;
                }
            }
            return NewSystem();
        }
    }
}
