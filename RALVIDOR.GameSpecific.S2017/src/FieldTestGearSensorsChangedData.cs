/*
 * The message payload for a gear-sensor field test pairs two FieldTestGearSensors values, changed
 * and value, serialized under the short names P1 and P2.
 */
using RALVIDOR.GameSpecific.S2017.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2017
{
    [DataContract()]
    public class FieldTestGearSensorsChangedData
    {
        [DataMember(Name = "P1")]
        public FieldTestGearSensors FieldTestGearSensorsChanged { get; set; }
        [DataMember(Name = "P2")]
        public FieldTestGearSensors FieldTestGearSensorsValue { get; set; }

    }
}
