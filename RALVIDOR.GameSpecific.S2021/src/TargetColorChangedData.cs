/*
 * A serializable message that pairs a control-panel target colour with an alliance, under keys P1
 * and P2.
 */
using System.Runtime.Serialization;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2021.Enums;

namespace RALVIDOR.GameSpecific.S2021
{
    [DataContract]
    public class TargetColorChangedData
    {
        [DataMember(Name = "P1")]
        public ControlPanelColorType TargetColor { get; set; }

        [DataMember(Name = "P2")]
        public AllianceType Alliance { get; set; }
    }
}
