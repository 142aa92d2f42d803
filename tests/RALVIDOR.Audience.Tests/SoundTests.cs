using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Audience.Module.Services;
using RALVIDOR.Base.Enums;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.WindowsServices.SignalR;
using System;
using System.IO;
using Xunit;

namespace RALVIDOR.Audience.Tests
{
    /// <summary>
    /// The match sounds the Audience Display's sound service loads on the infrastructure hub.
    /// Under Mono its hub handlers do not run (they queue to the WPF dispatcher), so the sounds a
    /// hub message plays are looked up as the sound test screen does.
    /// </summary>
    public class SoundTests
    {
        [Fact]
        public void BothMatchTimerWarningsHaveASound()
        {
            var hubs = new Uri($"http://127.0.0.1:{ScoreTests.FreePort()}/");
            string root = Path.GetDirectoryName(new Uri(typeof(SoundTests).Assembly.CodeBase).LocalPath);
            using (var host = new WebHostBuilder().UseKestrel().UseContentRoot(root).UseStartup<SignalRStartup>().UseUrls(hubs.ToString()).Build())
            {
                host.Start();
                var client = new InfrastructureHubClient(hubs, NullLogger<InfrastructureHubClient>.Instance);
                client.Initialize();
                var sounds = new SoundService(client, NullLogger<SoundService>.Instance);

                Assert.True(sounds.QuerySoundExists(SoundInfoEnums.Timer1));
                Assert.True(sounds.QuerySoundExists(SoundInfoEnums.Timer2));
                client.Hub.DisposeAsync().Wait();
            }
        }
    }
}
