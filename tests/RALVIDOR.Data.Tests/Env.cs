using Autofac;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository;
using System;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace RALVIDOR.Data.Tests
{
    /// <summary>
    /// One active event with its own database and registered teams, made through the event wizard
    /// repository; the repositories come from an Autofac container registered as the programs do.
    /// </summary>
    public sealed class Env : IDisposable
    {
        public readonly Guid EventId = Guid.NewGuid();
        public readonly Guid[] TeamIds;
        private readonly IContainer container;

        public Env(string code, params int[] teamNumbers)
        {
            Db.System().Dispose();
            var builder = new ContainerBuilder();
            builder.Register(c => Db.NewSystem()).As<IFRCDbSystemContext>().ExternallyOwned();
            builder.Register(c => Db.NewEvent(code)).As<IFRCDbEventContext>().ExternallyOwned();
            builder.RegisterInstance(Stub<IInfrastructureHubClient>.Create()).As<IInfrastructureHubClient>();
            builder.RegisterType<RALVIDOR.Contract.Services.WifiPasswordService>().As<IWifiPasswordService>();
            builder.RegisterGeneric(typeof(NullLogger<>)).As(typeof(ILogger<>));
            builder.RegisterType<SystemBaseRepository>().As<ISystemBaseRepository>();
            builder.RegisterAssemblyTypes(typeof(SettingsRepository).Assembly).Where(t => t.Name.EndsWith("Repository")).AsSelf();
            container = builder.Build();

            var wizard = Get<EventWizardRepository>();
            using (var system = Db.NewSystem())
            {
                system.FIRSTEvents.Where(e => e.IsActive).ToList().ForEach(e => e.IsActive = false);
                system.SaveChanges();
            }
            wizard.AddNewEvent(new EventDetailEventWizard { RALVIDOREventId = EventId, RALVIDORSeasonId = Db.SeasonId, EventCode = code, EventName = "Event " + code, City = "Town", State = "ST", Country = "Land", StartDate = DateTime.UtcNow.Date, EndDate = DateTime.UtcNow.Date.AddDays(2), AllianceCount = PlayoffSizeTypes.EightAlliance, TournamentType = TournamentType.Regional });
            TeamIds = teamNumbers.Select(n => Guid.NewGuid()).ToArray();
            for (int i = 0; i < teamNumbers.Length; i++)
            {
                wizard.AddNewTeam(new TeamDetailEventWizard { RALVIDORTeamId = TeamIds[i], TeamNumber = teamNumbers[i], TeamName = "T" + teamNumbers[i], TeamNameLong = "Team " + teamNumbers[i], City = "Town", State = "ST", Country = "Land" });
            }
            using (var system = Db.NewSystem())
            {
                system.FIRSTEvents.Single(e => e.RALVIDOREventId == EventId).IsActive = true;
                foreach (Guid teamId in TeamIds)
                {
                    system.EventRegistrations.Add(new EventRegistration { RALVIDOREventId = EventId, RALVIDORTeamId = teamId, IsActive = true, CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow });
                }
                system.SaveChanges();
            }
            using (var evt = Db.NewEvent(code))
            {
                evt.Database.EnsureDeleted();
            }
            wizard.CurrentlyActiveEventDbCreate();
            wizard.CurrentlyActiveEventDbUpdateParticipants();
        }

        public T Get<T>() => container.Resolve<T>();

        public void Dispose() => container.Dispose();
    }

    /// <summary>
    /// An interface whose members do nothing and return defaults; a hub client's Hub is a
    /// connection that is never started.
    /// </summary>
    public class Stub<T> : RealProxy
    {
        private readonly HubConnection hub = new HubConnectionBuilder().WithUrl("http://127.0.0.1:9/infrastructureHub").Build();

        private Stub() : base(typeof(T)) { }

        public static T Create() => (T)new Stub<T>().GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object result = returnType == typeof(HubConnection) ? hub : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
