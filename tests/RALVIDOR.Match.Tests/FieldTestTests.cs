using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.GameSpecific.Module.FieldTest.ViewModels;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using System;
using System.Reflection;
using System.Threading;
using Xunit;

namespace RALVIDOR.Match.Tests
{
    /// <summary>
    /// RALVIDOR.GameSpecific.Module's Field Test game-specific tab: its view model built as the
    /// container builds it for the tab's view, with the game hub client. The hub's reports reach its
    /// handlers through the WPF dispatcher, which Mono lacks: the test hands a report to its handler
    /// as the dispatcher does.
    /// </summary>
    public class FieldTestTests
    {
        [Fact]
        public void RedHubIODropMarksItsChutesAndAsksForFreshErrors()
        {
            using (var env = new Env("mft"))
            {
                var requested = new ManualResetEventSlim();
                var hub = new HubConnectionBuilder().WithUrl(new Uri(Env.Hubs, "gameSpecificHub")).Build();
                hub.On("HardwareErrors_RequestUpdate", requested.Set);
                hub.StartAsync().Wait();
                var tab = new FieldTestGameSpecificViewModel(env.Get<IGameSpecificHubClient>(), NullLogger<FieldTestGameSpecificViewModel>.Instance);

                // The PLC reports the red hub's I/O (OppHub2Lamp) gone.
                var report = new PLCIOStatusChangedData_GameSpecific { IOStatusChanged = IOStatusChange.OppHub2Lamp_Online };
                typeof(FieldTestGameSpecificViewModel).GetMethod("OnPLCIOStatusChanged_GameSpecific", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, new object[] { report });

                Assert.True(tab.ChuteLowerRedErrors && tab.ChuteUpperNearErrors);
                Assert.False(tab.ChuteLowerBlueErrors);
                Assert.Equal("Mini SCC Not Connected", tab.CargoUpperRedStatusMessage);
                Assert.True(requested.Wait(10000));
                tab.Dispose();
                hub.DisposeAsync().Wait();
            }
        }

        /// <summary>
        /// The lower red chute hangs on the red hub's I/O, as the lower near chute does: an error
        /// reported for it while the red hub is up shows on it whatever the blue hub's state.
        /// </summary>
        [Fact]
        public void LowerRedChuteShowsItsErrorWhileTheRedHubIsUp()
        {
            using (var env = new Env("mfr"))
            {
                var tab = new FieldTestGameSpecificViewModel(env.Get<IGameSpecificHubClient>(), NullLogger<FieldTestGameSpecificViewModel>.Instance) { HubRedIO = true };
                var errors = typeof(FieldTestGameSpecificViewModel).GetMethod("HardwareErrorsChanged", BindingFlags.Instance | BindingFlags.NonPublic);

                errors.Invoke(tab, new object[] { new HardwareErrorsChangedData { HardwareErrorsChanged = SensorHardwareErrors.Error_SensorA_Low_Red, Error_SensorA_Low_Red = true } });
                Assert.True(tab.ChuteLowerRedErrors);
                Assert.False(tab.ChuteLowerNearErrors);

                errors.Invoke(tab, new object[] { new HardwareErrorsChangedData { HardwareErrorsChanged = SensorHardwareErrors.Error_SensorA_Low_Red, Error_SensorA_Low_Red = false } });
                Assert.False(tab.ChuteLowerRedErrors);
                tab.Dispose();
            }
        }
    }
}
