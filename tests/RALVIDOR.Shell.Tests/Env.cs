using Autofac;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVIDOR.Shell.Tests
{
    /// <summary>
    /// The Event Manager's services in an Autofac container registered as the Event Manager's
    /// bootstrapper and RALVIDOR.Settings.Module's and RALVIDOR.Match.Module's module configurations
    /// do, on PostgreSQL (a database of these tests' own, the system database made afresh for each
    /// test). Services whose interfaces name WPF types (message and prompt boxes) and the screens'
    /// controllers, which hold WPF views, are left out (null): Mono cannot load WPF, and the jobs
    /// tested here do not reach them.
    /// </summary>
    public sealed class Env : IDisposable
    {
        private const string Server = "Data Source=127.0.0.1;User ID=ralvidor;Password=ralvidor;PostgreSQL Database=ralvidor_shelltest;";
        private static readonly Type shellType = Type.GetType("RALVIDOR.EventManager.Shell.EventManagerShellController, RALVIDOR.EventManager.Shell", true);
        private readonly IContainer container;
        private readonly string code;

        private static DbContextOptions Options(string catalog) => new DbContextOptionsBuilder().UseSqlServer(Server + "Initial Catalog=" + catalog).Options;

        public Env(string codeParam)
        {
            code = codeParam;
            var b = new ContainerBuilder();
            b.Register(c => new SELVIBEXDbSystemContextV1(Options("SELVIBEX_Prod_2022_V1_System"))).As<IFRCDbSystemContext>().ExternallyOwned();
            b.Register(c => new SELVIBEXDbEventContextV1(Options("SELVIBEX_Evt_" + code))).As<IFRCDbEventContext>().ExternallyOwned();
            b.RegisterGeneric(typeof(NullLogger<>)).As(typeof(ILogger<>));
            b.RegisterInstance((IInfrastructureHubClient)new Stub(typeof(IInfrastructureHubClient)).GetTransparentProxy());
            b.RegisterType<RALVIDOR.Contract.Services.WifiPasswordService>().As<IWifiPasswordService>();
            b.RegisterType<SystemBaseRepository>().As<ISystemBaseRepository>();
            b.RegisterType<SettingsRepository>().As<ISettingsRepository>();
            b.RegisterType<MatchRepository>().As<IMatchRepository>();
            b.RegisterType<EventWizardRepository>();
            b.RegisterType<SettingsLocalDataService>().As<ISettingsDataService>().SingleInstance();
            b.RegisterType<SettingsWithNotifyLocalDataService>().As<ISettingsWithNotifyDataService>().SingleInstance();
            b.RegisterType<SystemBaseLocalDataService>().Keyed<ISystemBaseDataService>(FieldTypes.Primary).InstancePerLifetimeScope();
            b.RegisterType<SystemBaseRemoteDataService>().Keyed<ISystemBaseDataService>(FieldTypes.Practice).Keyed<ISystemBaseDataService>(FieldTypes.Secondary);
            b.RegisterType<MatchLocalDataService>().Keyed<IMatchDataService>(FieldTypes.Primary).InstancePerLifetimeScope();
            b.RegisterType<MatchRemoteDataService>().Keyed<IMatchDataService>(FieldTypes.Practice).Keyed<IMatchDataService>(FieldTypes.Secondary);
            Factory<ISystemBaseDataService>(b);
            Factory<IMatchDataService>(b);
            var shell = b.RegisterType(shellType).As<IEventManagerShellController>().SingleInstance();
            foreach (ParameterInfo p in shellType.GetConstructors()[0].GetParameters())
            {
                if (p.Name.EndsWith("ControllerParam") || p.Name == "messageBoxServiceParam" || p.Name == "regionManagerParam" || p.Name == "gameSpecificHubClientParam")
                    shell.WithParameter(new TypedParameter(p.ParameterType, null));
            }
            b.RegisterType<RALVIDOR.About.Module.ViewModels.AboutViewModel>();
            container = b.Build();

            using (var context = Get<IFRCDbSystemContext>() as SELVIBEXDbSystemContextV1)
            {
                context.Database.EnsureDeleted();
                context.CreateDb();
                context.CreateDbTables();
            }
            using (var evt = new SELVIBEXDbEventContextV1(Options("SELVIBEX_Evt_" + code)))
            {
                evt.Database.EnsureDeleted();
            }
        }

        /// <summary>The bootstrapper's Func&lt;FieldTypes, Uri, T&gt;: the primary's local service, other fields' remote ones.</summary>
        private static void Factory<T>(ContainerBuilder b) where T : class
        {
            b.Register<Func<FieldTypes, Uri, T>>(c =>
            {
                var cc = c.Resolve<IComponentContext>();
                return (t, u) => t == FieldTypes.Primary ? cc.ResolveKeyed<T>(t) : cc.ResolveKeyed<T>(t, new TypedParameter(typeof(Uri), u));
            });
        }

        public T Get<T>() => container.Resolve<T>();

        public T Primary<T>() => container.Resolve<Func<FieldTypes, Uri, T>>()(FieldTypes.Primary, null);

        /// <summary>The event wizard's first steps: the event added in its season and made active, its database created.</summary>
        public Guid Event()
        {
            Guid seasonId = Guid.NewGuid(), eventId = Guid.NewGuid();
            using (var context = Get<IFRCDbSystemContext>())
            {
                context.Seasons.Add(new Season { RALVIDORSeasonId = seasonId, Program = ProgramType.ProgramSELVIBEX, SeasonName = "2022", Year = 2022, IsActive = true });
                context.SaveChanges();
            }
            var wizard = Get<EventWizardRepository>();
            wizard.AddNewEvent(new EventDetailEventWizard { RALVIDOREventId = eventId, RALVIDORSeasonId = seasonId, EventCode = code, EventName = "Event " + code, City = "Town", State = "ST", Country = "Land", StartDate = DateTime.UtcNow.Date, EndDate = DateTime.UtcNow.Date.AddDays(2), AllianceCount = PlayoffSizeTypes.EightAlliance, TournamentType = TournamentType.Regional });
            Primary<ISystemBaseDataService>().CurrentlyActiveRALVIDOREventId = eventId;
            wizard.CurrentlyActiveEventDbCreate();
            return eventId;
        }

        /// <summary>A private member of a class whose public path runs through WPF (its name says where).</summary>
        public static object Call(object target, string method, params object[] args)
            => target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        public void Dispose() => container.Dispose();
    }

    /// <summary>
    /// A hub client whose members do nothing and return defaults; its Hub is a connection that is
    /// never started, so handlers can be registered on it.
    /// </summary>
    public class Stub : RealProxy
    {
        private static readonly HubConnection hub = new HubConnectionBuilder().WithUrl("http://127.0.0.1:9/infrastructureHub").Build();

        public Stub(Type t) : base(t) { }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Type type = ((MethodInfo)call.MethodBase).ReturnType;
            object result = type == typeof(HubConnection) ? hub
                : type == typeof(System.Threading.Tasks.Task) ? System.Threading.Tasks.Task.CompletedTask
                : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
