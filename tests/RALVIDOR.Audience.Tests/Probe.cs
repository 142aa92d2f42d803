using System;
using Xunit;
using Xunit.Abstractions;
namespace RALVIDOR.Audience.Tests
{
    public class Probe
    {
        private readonly ITestOutputHelper o;
        public Probe(ITestOutputHelper oo) { o = oo; }
        void Try(string what, Action a) { try { a(); o.WriteLine(what + ": OK"); } catch (Exception e) { o.WriteLine(what + ": " + e.GetType().Name + " " + e.Message); } }
        [Fact]
        public void P()
        {
            Try("AudienceController type", () => o.WriteLine(typeof(RALVIDOR.Audience.Module.Controllers.AudienceController).GetFields(System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).Length.ToString()));
            Try("AudienceController ctor", () => new RALVIDOR.Audience.Module.Controllers.AudienceController(null,null,null,null,null,null,null,null,null,null,null,null,null));
            Try("GSAC ctor", () => new RALVIDOR.Audience.Module.GameSpecific.Controllers.GameSpecificAudienceController(null,null,null,null,null,null,null));
            Try("GSAC PLC", () => { var c = new RALVIDOR.Audience.Module.GameSpecific.Controllers.GameSpecificAudienceController(null,null,null,null,null,null,null); c.ScoreData = new RALVIDOR.Audience.Module.GameSpecific.Controllers.iScoreData(); c.PLC_MATCH_STATUS_ChangedEvent(new RALVIDOR.Contract.PLCMatchStatusChangedData()); });
            Try("GSAC Blue", () => { var c = new RALVIDOR.Audience.Module.GameSpecific.Controllers.GameSpecificAudienceController(null,null,null,null,null,null,null); c.ScoreData = new RALVIDOR.Audience.Module.GameSpecific.Controllers.iScoreData(); c.BlueScoreChanged(new RALVIDOR.GameSpecific.S2022.ScoreChangedData()); });
            Try("RTS VM", () => { var v = new RALVIDOR.Audience.Module.GameSpecific.ViewModels.RTSContainerViewModel(); v.BlueScores = new RALVIDOR.GameSpecific.S2022.ScoreChangedData { TotalPoints = 5 }; o.WriteLine(v.BlueTotalScore.ToString()); });
        }
    }
}
