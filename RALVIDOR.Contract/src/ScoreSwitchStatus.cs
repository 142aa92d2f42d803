/*
 * Describes the state of an eight-port score switch as a data contract. One ScoreSwitchStatus
 * holds a ScoreSwitchStatus_Interface for each port. Each interface records its port number and
 * identifier, the attached device type, its status and VLAN, and the link duplex, speed and type.
 * AllInterfaces gives the ports as a list for iteration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using RALVIDOR.Base.Enums;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    [DataContract]
    [ServiceKnownType(typeof(ScoreSwitchStatus_Interface))]
    public class ScoreSwitchStatus
    {
        [DataMember]
        public ScoreSwitchStatus_Interface Port1 { get; set; }

        [DataMember]
        public ScoreSwitchStatus_Interface Port2 { get; set; }

        [DataMember]
        public ScoreSwitchStatus_Interface Port3 { get; set; }

        [DataMember]
        public ScoreSwitchStatus_Interface Port4 { get; set; }

        [DataMember]
        public ScoreSwitchStatus_Interface Port5 { get; set; }

        [DataMember]
        public ScoreSwitchStatus_Interface Port6 { get; set; }

        [DataMember]
        public ScoreSwitchStatus_Interface Port7 { get; set; }

        [DataMember]
        public ScoreSwitchStatus_Interface Port8 { get; set; }

        /// <summary>
        /// This is not a DataMember, so it is left out of the contract. Each read builds a new list
        /// of exactly eight entries, in order Port1 to Port8, with nulls for ports never set.
        /// Adding or removing items therefore does not change the ports.
        /// </summary>
        public List<ScoreSwitchStatus_Interface> AllInterfaces
        {
            get
            {
                return new List<ScoreSwitchStatus_Interface>() { Port1, Port2, Port3, Port4, Port5, Port6, Port7, Port8 };
            }
        }
    }

    [DataContract]
    public class ScoreSwitchStatus_Interface
    {
        [DataMember]
        public int PortNumber { get; set; }

        [DataMember]
        public string PortIdentifier { get; set; }

        [DataMember]
        public ScoreSwitchElementTypes ConnectionDevice { get; set; }

        [DataMember]
        public ScoreSwitchStatusTypes Status { get; set; }

        [DataMember]
        public int Vlan { get; set; }

        [DataMember]
        public string Duplex { get; set; }

        [DataMember]
        public string Speed { get; set; }

        [DataMember]
        public string Type { get; set; }
    }

}
