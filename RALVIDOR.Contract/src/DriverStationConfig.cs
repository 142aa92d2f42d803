/*
 * Mutable configuration for one driver station slot, covering team, alliance position, WPA key and
 * status, bypass, disqualify and test flags, and card status. Clone builds a new instance through
 * the protected copy constructor, which calls Copy. That makes Copy the one place that lists every
 * field.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract
{
    public class DriverStationConfig : IDriverStationConfig
    {
        public DriverStationConfig()
        {
        }

        /// <summary>
        /// Protected, so outside code gets copies through Clone rather than calling this
        /// constructor directly.
        /// </summary>
        protected DriverStationConfig(DriverStationConfig copyParam)
        {
            Copy(copyParam);
        }

        public int TeamNumber { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public string WPAKey { get; set; }
        public WPAKeyStatusType WPAKeyStatus { get; set; }
        public bool IsBypassed { get; set; }
        public bool IsDisqualified { get; set; }
        public bool IsTestRobot { get; set; }
        public CardStatusType CardCarry { get; set; }

        public DriverStationConfig Clone()
        {
            return new DriverStationConfig(this);
        }

        /// <summary>
        /// Overwrites all nine properties from any IDriverStationConfig. A property added to the
        /// class but not added here is dropped by both Copy and Clone. A null argument throws
        /// NullReferenceException on the first read.
        /// </summary>
        public void Copy(IDriverStationConfig copyParam)
        {
            TeamNumber = copyParam.TeamNumber;
            Alliance = copyParam.Alliance;
            Station = copyParam.Station;
            WPAKey = copyParam.WPAKey;
            WPAKeyStatus = copyParam.WPAKeyStatus;
            IsBypassed = copyParam.IsBypassed;
            IsDisqualified = copyParam.IsDisqualified;
            IsTestRobot = copyParam.IsTestRobot;
            CardCarry = copyParam.CardCarry;
        }
    }
}
